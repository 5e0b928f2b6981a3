/*
 * Stores client data as BinaryFormatter-serialized files in the working directory: a User in
 * "./Config", a PortalAntiPorxyRes in "./PolealAntiPorxy.bat" and a list of PnpPortalPorxyUsb
 * records in "./Usb". Each reader opens its file with OpenOrCreate, so a missing file is created
 * empty and the reader returns null instead of failing. Each writer truncates with SetLength(0)
 * before serializing, so no bytes from a longer earlier payload remain. The USB overloads read the
 * stored list first and merge or flag entries by DeviceID before rewriting the whole file. Every
 * method assigns the one static fs field and uses the single formatter.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using Win.Client.Model;

namespace Win.Client.Common.Utilities
{
    public class DataHelper
    {
        static FileStream fs;
        /// <summary>
        /// 存储客户端的一些数据
        /// </summary>
        static readonly BinaryFormatter formatter = new BinaryFormatter();




        #region User

        /// <summary>
        /// 读取用户
        /// </summary>
        /// <returns></returns>
        public static Win.Client.Model.User GetUser()
        {
            Win.Client.Model.User user = null;
            using (fs = new FileStream("./Config", FileMode.OpenOrCreate))
            {
                if (fs.Length > 0)
                {
                    // The "as" cast yields null when the file holds some other serialized type; a
                    // corrupt file throws out of this method.
                    user = formatter.Deserialize(fs) as Win.Client.Model.User;
                }
            }
            return user;
        }

        /// <summary>
        /// 存储用户
        /// </summary>
        /// <param name="user"></param>
        public static void SaveUser(Win.Client.Model.User user)
        {
            fs = new FileStream("./Config", FileMode.OpenOrCreate);
            fs.SetLength(0);
            formatter.Serialize(fs, user);
            fs.Close();
        }
        #endregion


        /// <summary>
        /// 读取 门户防代理
        /// </summary>
        public static Win.Client.Model.PortalAntiPorxyRes GetPortalAntiPorxy()
        {
            // Unlike GetUser, any failure here, such as a corrupt file, is swallowed and reported
            // as null.
            try
            {
                Win.Client.Model.PortalAntiPorxyRes porxyRes = null;
                using (fs = new FileStream("./PolealAntiPorxy.bat", FileMode.OpenOrCreate))
                {
                    if (fs.Length > 0)
                    {
                        porxyRes = formatter.Deserialize(fs) as Win.Client.Model.PortalAntiPorxyRes;
                    }
                }
                return porxyRes;
            }
            catch (Exception) { return null; }

        }
        /// <summary>
        /// 存储 门户防代理
        /// </summary>
        /// <param name="portalAntiPorxyRes"></param>
        public static void SavePortalAntiPorxy(Win.Client.Model.PortalAntiPorxyRes portalAntiPorxyRes)
        {
            fs = new FileStream("./PolealAntiPorxy.bat", FileMode.OpenOrCreate);
            fs.SetLength(0);
            formatter.Serialize(fs, portalAntiPorxyRes);
            fs.Close();
        }


        /// <summary>
        /// 存储USB的信息
        /// </summary>
        public static void SaveAllUSB()
        {
            // Passes the current device list to the merging overload below.
            var list = USBHelper.AllUsbDevices;
            SaveAllUSB(list);
        }

        /// <summary>
        /// 存储所有的USB
        /// 非首次保存之前原来的USB的信息也会保存
        /// </summary>
        /// <param name="usblist"></param>
        public static void SaveAllUSB(IList<PnPEntity> usblist)
        {
            // A null result means the file is empty or newly created, so every device becomes a
            // new record; otherwise only unseen DeviceIDs are appended. Example: stored A,B and
            // incoming B,C give A,B,C, with B keeping its stored IsSave value.
            var list = GetAllUSB();
            if (list == null)
            {
                list = new List<PnpPortalPorxyUsb>();
                foreach (var item in usblist)
                {
                    PnpPortalPorxyUsb portalPorxyUsb = new PnpPortalPorxyUsb();
                    portalPorxyUsb.PnPEntity = item;
                    list.Add(portalPorxyUsb);
                }
            }
            else
            {
                foreach (var pnPEntity in usblist)
                {
                    // A match on DeviceID skips the device, so existing records and their flags
                    // are never replaced.
                    if (list.Any((PnpPortalPorxyUsb o) => o.PnPEntity.DeviceID == pnPEntity.DeviceID)) continue;

                    PnpPortalPorxyUsb portalPorxyUsb = new PnpPortalPorxyUsb();
                    portalPorxyUsb.PnPEntity = pnPEntity;
                    list.Add(portalPorxyUsb);
                }
            }
            fs = new FileStream("./Usb", FileMode.OpenOrCreate);
            fs.SetLength(0);
            formatter.Serialize(fs, list);
            fs.Close();
        }
        /// <summary>
        /// 保存所有的USB记录
        /// </summary>
        /// <param name="list"></param>
        public static void SaveAllUSB(IList<PnpPortalPorxyUsb> list)
        {
            // Writes the given list exactly as passed, with no merge against the stored records.
            fs = new FileStream("./Usb", FileMode.OpenOrCreate);
            fs.SetLength(0);
            formatter.Serialize(fs, list);
            fs.Close();
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="pnpPortalPorxyUsb"></param>
        public static void SaveAllUSB(PnpPortalPorxyUsb pnpPortalPorxyUsb)
        {
            var allUsb = GetAllUSB();
            // With no stored list there is nothing to flag, and the file is left untouched.
            if (allUsb == null) return;
            // Every stored record sharing the DeviceID is flagged, so duplicates are all set to
            // IsSave.
            foreach (var portalPorxyUsb in allUsb.Where(o => o.PnPEntity.DeviceID == pnpPortalPorxyUsb.PnPEntity.DeviceID))
            {
                portalPorxyUsb.IsSave = true;
            }
            fs = new FileStream("./Usb", FileMode.OpenOrCreate);
            fs.SetLength(0);
            formatter.Serialize(fs, allUsb);
            fs.Close();
        }

        /// <summary>
        /// 获取所有USB
        /// </summary>
        /// <returns></returns>
        public static IList<PnpPortalPorxyUsb> GetAllUSB()
        {
            IList<PnpPortalPorxyUsb> list = null;
            using (fs = new FileStream("./Usb", FileMode.OpenOrCreate))
            {
                if (fs.Length > 0)
                {

                    // Casting to List rather than IList means any other stored collection type
                    // reads back as null.
                    list = formatter.Deserialize(fs) as List<PnpPortalPorxyUsb>;
                }
            }
            return list;
        }
    }
}
