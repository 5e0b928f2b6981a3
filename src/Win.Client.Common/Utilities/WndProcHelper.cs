/*
 * Turns window messages into a refreshed USB device list. GetUSBDevice(Message) reacts only to
 * message 537 with WParam 7 and then calls the parameterless overload. That overload runs
 * LoadUSBList through a delegate, which saves and then reads all USB devices via DataHelper.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Win.Client.Common.Controller;
using Win.Client.Model;

namespace Win.Client.Common.Utilities
{
    public class WndProcHelper
    {
        /// <summary>
        /// 定义一个获取USB列表的委托
        /// </summary>
        private delegate IList<PnpPortalPorxyUsb> GetUSBList();

        /// <summary>
        /// 委托实例
        /// </summary>
        private static readonly GetUSBList getUSBList = LoadUSBList;

        /// <summary>
        /// 获取USB列表
        /// </summary>
        public static IList<PnpPortalPorxyUsb> GetUSBDevice(Message message)
        {
            IList<PnpPortalPorxyUsb> res = null;
            // Any other message, or 537 with another WParam, returns null, so callers must check
            // for null.
            if (message.Msg == 537)
            {
                int eventType = message.WParam.ToInt32();
                if (eventType != 7)
                {
                    return res;
                }
                res = GetUSBDevice();
            }
            return res;
        }

        /// <summary>
        /// 获取USB列表
        /// </summary>
        public static IList<PnpPortalPorxyUsb> GetUSBDevice()
        {
            // EndInvoke follows BeginInvoke immediately, so the caller blocks until LoadUSBList
            // returns its list or its exception is rethrown.
            IAsyncResult resUSB = getUSBList.BeginInvoke(null, getUSBList);

            return getUSBList.EndInvoke(resUSB);
        }

        /// <summary>
        /// 将获取USB列表封装成一个单独方法，便于调用
        /// </summary>
        private static IList<PnpPortalPorxyUsb> LoadUSBList()
        {
            //保存所有USB设备
            DataHelper.SaveAllUSB();
            return DataHelper.GetAllUSB();
        }
    }
}
