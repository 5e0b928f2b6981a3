/*
 * Polls the attached USB devices, reports each device not yet saved to the portal, and enforces a
 * portal policy that can force the client offline when a listed device is present. tmrUsbMonitor
 * fires every 30 seconds and tmrUsbEndMonitor fires after a grace period; both call GetDevice,
 * which passes the device list to CheckUsbDevice. The isEnd flag links the two timers: the first
 * match stops regular polling, warns the user and starts the grace timer, and a match on the next
 * pass starts the offline quit.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using Win.Client.Common.Controls;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.WinSkin.Forms;

namespace Win.Client.Common.Business
{
    public class USBBuss
    {
        private readonly System.Timers.Timer tmrUsbMonitor;
        /// <summary>
        /// True while the grace period after a first policy match runs; the next match then forces
        /// the quit instead of warning again.
        /// </summary>
        private bool isEnd;
        private readonly System.Timers.Timer tmrUsbEndMonitor;
        /// <summary>
        /// Raw dur_time value from the policy, kept for the warning shown by EndCheckUsbDevice.
        /// </summary>
        private int minutes;

        public USBBuss()
        {
            tmrUsbMonitor = new System.Timers.Timer();
            tmrUsbEndMonitor = new System.Timers.Timer();
            tmrUsbEndMonitor.Elapsed += tmrUsbEndMonitor_Elapsed;
            // 30000 ms, so with the default AutoReset the check repeats every 30 seconds until
            // StopUSBPorxy.
            tmrUsbMonitor.Interval = 30000;
            tmrUsbMonitor.Elapsed += tmrUsbMonitor_Elapsed;
        }

        /// <summary>
        /// 启动USB代理
        /// </summary>
        public void StartUSBPorxy()
        {
            tmrUsbMonitor.Start();
        }

        void tmrUsbEndMonitor_Elapsed(object sender, ElapsedEventArgs e)
        {
            GetDevice();
        }

        /// <summary>
        /// 停止USB代理
        /// </summary>
        public void StopUSBPorxy()
        {
            tmrUsbMonitor.Stop();
        }

        void tmrUsbMonitor_Elapsed(object sender, ElapsedEventArgs e)
        {
            GetDevice();
        }

        private void CheckUsbDevice(IList<PnpPortalPorxyUsb> list)
        {
            // An empty scan returns here, so it neither resets isEnd nor restarts polling.
            if (list == null || list.Count() == 0) return;

            PortalAntiPorxyRes antiPorxy;

            foreach (var item in list)
            {
                if (GlobalStart.IsOnLine == false)
                    continue;
                if (item.IsSave == true)
                    continue;
                PortalUserPorxyReq req = new PortalUserPorxyReq();
                req.user_account = GlobalStart.UserName;
                req.device_name = item.PnPEntity.Name;
                req.device_type = item.PnPEntity.PNPType;
                req.device_desc = item.PnPEntity.Description;
                req.creator = item.PnPEntity.Manufacturer;
                req.op_type = "4098";
                PortalHelper.GetUserPorxy(req);
                DataHelper.SaveAllUSB(item);                
            }

            antiPorxy = DataHelper.GetPortalAntiPorxy();
            if (antiPorxy == null) return;
            var usbInfo = antiPorxy.usb_info;
            if (usbInfo == null)
                return;
            // The policy applies only when is_usb equals "4098"; any other value or a missing
            // key_list ends the check with state unchanged.
            if (usbInfo.is_usb != "4098") return;
            if (usbInfo.key_list == null) return;
            bool isHave = false;
            foreach (var str in usbInfo.key_list)
            {
                // Substring match on the device name; the loop stops at the first matching key, so
                // at most one device is removed per pass, and isHave stays true only if some key
                // matched.
                isHave = list.Any(o => o.PnPEntity.Name.Contains(str));
                if (!isHave)
                    continue;
                list.Remove(list
                    .FirstOrDefault(o =>
                        o.PnPEntity.Name.Contains(str)));
                DataHelper.SaveAllUSB(list);
                break;
            }
            if (isHave)
            {
                if (antiPorxy.is_notic != "4098") return;
                if (isEnd == true && GlobalStart.IsOnLine)
                {
                    isEnd = false;

                    GlobalStart.IsPorxy = true;
                    QuitBuss quitBuss=new QuitBuss();

                    GlobalStart.ShowUINull(GlobalStart.ShowLoading);

                    GlobalStart.QUIT_TYPE = "4098";
                    GlobalStart.RunThread(quitBuss.StartOFFLine);
                }
                else if (isEnd == false && GlobalStart.IsOnLine == true)
                {
                    tmrUsbMonitor.Stop();
                    isEnd = true;
                    // dur_time is multiplied by 1000 and 5 ms is added, so "60" gives 60005 ms;
                    // int.Parse throws on a non-numeric value.
                    tmrUsbEndMonitor.Interval = (int.Parse(antiPorxy.dur_time) * 1000)+5;
                    minutes = int.Parse(antiPorxy.dur_time);
                    tmrUsbEndMonitor.Start();
                    GlobalStart.ShowUINull(EndCheckUsbDevice);
                }
            }
            else
            {
                // No device matched, so the grace period ends and 30-second polling resumes if the
                // first match had stopped it.
                isEnd = false;
                tmrUsbEndMonitor.Stop();
                if (tmrUsbMonitor.Enabled == false)
                {
                    tmrUsbMonitor.Start();
                }
            }
        }

        private void EndCheckUsbDevice()
        {
            GlobalStart.SkinMain.skin.TopMost = true;
            CustomMessageBox.Show(GlobalStart.SkinMain, "", minutes);
        }

        private void RecheckDevice()
        {
            GetDevice();
        }

        private void GetDevice()
        {
            IList<PnpPortalPorxyUsb> list = WndProcHelper.GetUSBDevice();
            if (list == null)
                return;
            CheckUsbDevice(list);
        }
    }
}
