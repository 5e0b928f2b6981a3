/*
 * Polls the portal every 30 seconds for a wireless-proxy policy and checks whether a listed agent
 * is present. The first time an agent is found while online, it reports the agent to the portal,
 * pauses polling, starts a countdown of the portal-supplied length and shows a notice. When the
 * countdown ends, detection runs again. If the agent is gone, the countdown is cancelled and
 * polling resumes; if it is still present, the client is taken offline. The flag agentReported
 * links the two detection passes.
 */
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using Win.Client.Common;
using Win.Client.Common.Utilities;
using Win.Client.Common.Controls;
using Win.Client.Model;
using Win.WinSkin.Forms;

namespace Win.Client.Common.Business
{
    public class WifiBuss
    {
        /// <summary>
        /// Polling timer, every 30 seconds. It is stopped while a countdown is running and
        /// restarted once the agent disappears.
        /// </summary>
        private readonly System.Timers.Timer wifiTimers = new System.Timers.Timer();

        /// <summary>
        /// Countdown timer. Its interval is set only when an agent is first reported, so it must
        /// not be started before that happens.
        /// </summary>
        private readonly System.Timers.Timer quitTimers = new System.Timers.Timer();

        public WifiBuss()
        {
            wifiTimers.Interval = 30000;//30s
            wifiTimers.Elapsed += new System.Timers.ElapsedEventHandler(WiFiTimerElapsed);
            quitTimers.Elapsed += new System.Timers.ElapsedEventHandler(QuitTimerElapsed);
        }

        /// <summary>   启动无线检测服务. </summary>

        public void StartWifiPorxy()
        {
            wifiTimers.Start();
        }

        /// <summary>
        /// Fires at the end of the countdown and repeats the same detection. The detection result
        /// decides whether the client quits or resumes polling.
        /// </summary>
        private void QuitTimerElapsed(object o, System.EventArgs e)
        {
            DetectionPortalPorxy();
        }

        /// <summary>   Handles Timer Event To Detection Portal Agent. </summary>
        ///
        /// <remarks>   2016/6/22. </remarks>
        ///
        /// <param name="o">    The sender. </param>
        /// <param name="e">    Source for the event. </param>
        private void WiFiTimerElapsed(object o, System.Timers.ElapsedEventArgs e)
        {
            DetectionPortalPorxy();
        }

        /// <summary>   停止无线检测服务. </summary>

        public void StopWifiPorxy()
        {
            wifiTimers.Stop();
        }


        //************************************************ 检查无线情况开始************************************************
        /// <summary>   Portal 检查无线代理环境更新服务 </summary>

        private void DetectionPortalPorxy()
        {
            // Each early return below leaves both timers and agentReported unchanged.
            var res = DataHelper.GetPortalAntiPorxy();
            if (res == null)
            {
                return;
            }

            var wifiInfo = res.wifi_info;
            if (wifiInfo == null)
            {
                return;
            }

            if (wifiInfo.is_wifi != "1")
            {
                return;
            }

            if (wifiInfo.key_list == null)
            {
                return;
            }

            var agent = WIFIPreventingAgent.DetectionAgent(wifiInfo.key_list);
            // No agent was found. Clearing the flag and stopping the countdown means that removing
            // the agent before the countdown ends avoids being taken offline.
            if (agent == null)
            {
                agentReported = false;
                quitTimers.Stop();
                if (!wifiTimers.Enabled)
                {
                    wifiTimers.Start();
                }

                return;
            }

            // When notices are disabled, a detected agent is ignored and the timers are left as
            // they are.
            if (res.is_notic != "1")
            {
                return;
            }

            // Second detection of the agent, after the countdown. The client is marked as proxied,
            // a loading view is shown, and the offline routine runs on another thread with quit
            // type "1".
            if (agentReported && GlobalStart.IsOnLine)
            {
                if (!GlobalStart.IsOnLine)
                {
                    return;
                }

                agentReported = false;
                quitTimers.Stop();
                GlobalStart.IsPorxy = true;
                QuitBuss buss = new QuitBuss();
                GlobalStart.ShowUINull(GlobalStart.ShowLoading);
                GlobalStart.QUIT_TYPE = "1";
                GlobalStart.RunThread(buss.StartOFFLine);
                return;
            }

            // First detection while online. If the client is offline, nothing happens.
            if (!agentReported && GlobalStart.IsOnLine)
            {
                PortalHelper.GetUserPorxy(new PortalUserPorxyReq()
                {
                    user_account = GlobalStart.UserName,
                    device_name = agent.Name + agent.NetworkInterfaceType,
                    device_type = "3",
                    device_desc = agent.Description,
                    creator = agent.Id,
                    op_type = "1"
                });

                wifiTimers.Stop();
                agentReported = true;
                // The portal's dur_time is in seconds. For example, "60" gives 60 × 1000 + 5 =
                // 60005 ms. int.Parse throws if the value is missing or not numeric.
                quitTimers.Interval = int.Parse(res.dur_time) * 1000 + 5;
                noticeSeconds = int.Parse(res.dur_time);
                quitTimers.Start();
                GlobalStart.ShowUINull(ShowAgentNotice);
            }
        }

        /// <summary>
        /// Set when the agent has been reported and the countdown started. Cleared when the agent
        /// disappears or the client quits.
        /// </summary>
        private bool agentReported = false;

        private Thread detectionThread;

        private int noticeSeconds = 0;
        /// <summary>   显示提示信息. </summary>
        private void ShowAgentNotice()
        {
            // Keeps the main window above other windows so the countdown notice is seen.
            GlobalStart.SkinMain.skin.TopMost = true;
            CustomMessageBox.Show(GlobalStart.SkinMain, "", noticeSeconds);
        }
        //************************************************ 检查无线情况结束************************************************
        
        /// <summary>   关闭代理 </summary>
        public void stopFun()
        {
            var process = new Process();
            process.Start();
            process.StandardInput.WriteLine("netsh winhttp reset proxy");
            process.StandardInput.WriteLine("winhttp修改代理_mpt.cmd off");
        }
    }
}
