/*
 * Polls the server's anti-proxy policy and, when a detection agent service is found while the user
 * is online, reports the service, warns the user with a countdown and starts the quit flow if the
 * agent is still there at the next check. Two timers share one path into UpdateAntiPorxy: IpcTimer
 * polls on a fixed interval and is stopped after a warning, while DisTimer rechecks once the
 * countdown has run. IsNatPortal carries the warned state from one check to the next. When no
 * agent is found, the state clears, DisTimer stops and IpcTimer resumes.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Win.Client.Common.Controls;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Resources;
using Timer = System.Timers.Timer;
using Win.Client.OSManager;
using Win.OS;

namespace Win.Client.Common.Business
{
    public class NatBuss
    {
        #region 变量定义

        /// <summary>
        /// 定时检测内外网代理
        /// </summary>
        private readonly Timer IpcTimer;

        /// <summary>
        /// True from the moment a warning is shown until the next check either finds no agent or
        /// starts the quit flow.
        /// </summary>
        private bool IsNatPortal = false;

        /// <summary>
        /// 提示后延时再次检测
        /// </summary>
        private readonly Timer DisTimer;

        /// <summary>
        /// Countdown length in seconds that is handed to the warning dialog.
        /// </summary>
        private int seconds;

        #endregion 变量定义

        #region 构造方法

        /// <summary>
        /// 构造方法,初始化信息
        /// </summary>
        public NatBuss()
        {
            IpcTimer = new Timer();
            // 2 × 60 × 1000 = 120000 ms, so a check runs every two minutes while polling is
            // active.
            IpcTimer.Interval = 2 * 60 * 1000;
            IpcTimer.Elapsed += new System.Timers.ElapsedEventHandler(IpcTimer_Elapsed);

            DisTimer = new Timer();
            DisTimer.Elapsed += new System.Timers.ElapsedEventHandler(DisTimer_Elapsed);

            seconds = 0; 
        }

        /// <summary>
        /// 启动IpcTimer
        /// </summary>
        public void StartNatPorxy()
        {
            IpcTimer.Start();
        }



        /// <summary>
        /// 延时到期后再次检测
        /// </summary>
        void DisTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            UpdateAntiPorxy();
        }

        #endregion 构造方法

        /// <summary>
        /// 停止IpcTimer
        /// </summary>
        public void StopNatPorxy()
        {
            IpcTimer.Stop();
        }

        void IpcTimer_Elapsed(object sender, EventArgs e)
        {
            UpdateAntiPorxy();
        }


        #region 自动更新nat策略
        private void UpdateAntiPorxy()
        {
            PortalUserPorxyReq portalUserPorxyReq;
            PortalAntiPorxyRes antiPorxyRes = DataHelper.GetPortalAntiPorxy();

            if (antiPorxyRes == null)
            {
                return;
            }
            Nat_Info nat = antiPorxyRes.nat_info;

            if (nat == null)
            {
                return;
            }

            if (nat.is_nat != "") //未启用内外网代理检测
            {
                return;
            }

            ServiceController service = WIFIPreventingAgent.NATDetectionAgent();

            if (service != null)
            {
                if (antiPorxyRes.is_notic != "")
                {
                    return;
                }

                // A second detection in a row while online means the user was warned and the agent
                // is still present, so the client goes offline instead of warning again.
                if (IsNatPortal && GlobalStart.IsOnLine) //上次已提示，本次仍检测到代理则注销用户
                {
                    IsNatPortal = false;

                    #region 退出客户端功能
                    GlobalStart.IsPorxy = true;
                    QuitBuss quit = new QuitBuss();
                    GlobalStart.ShowUINull(GlobalStart.ShowLoading);
                    GlobalStart.QUIT_TYPE = "";
                    // The quit work runs on another thread so that this timer callback is not
                    // blocked.
                    GlobalStart.RunThread(quit.StartOFFLine);
                    #endregion
                    return;
                }

                // Already warned but no longer online, or never online: there is nothing to report
                // or warn about.
                if (IsNatPortal || !GlobalStart.IsOnLine)
                {
                    return;
                }

                #region 上报代理信息
                portalUserPorxyReq = new PortalUserPorxyReq();
                portalUserPorxyReq.user_account = GlobalStart.UserName;
                portalUserPorxyReq.device_name = service.ServiceName;
                portalUserPorxyReq.device_type = "";
                portalUserPorxyReq.device_desc = service.DisplayName;
                portalUserPorxyReq.creator = service.MachineName;
                portalUserPorxyReq.op_type = "";
                PortalHelper.GetUserPorxy(portalUserPorxyReq);
                #endregion

                // Polling pauses so that only DisTimer drives the recheck while the countdown
                // runs.
                IpcTimer.Stop();
                IsNatPortal = true;

                // With dur_time "30": 30 × 1000 + 5 = 30005 ms, so the recheck lands just after
                // the 30-second countdown ends. int.Parse throws if dur_time is not an integer.
                DisTimer.Interval = int.Parse(antiPorxyRes.dur_time)*1000 + 5; //延时再次检测
                seconds = int.Parse(antiPorxyRes.dur_time); //提示倒计时
                DisTimer.Start();

                #region 提示用户关闭内外网代理
                GlobalStart.ShowUINull(delegate
                {
                    GlobalStart.SkinMain.skin.TopMost = true;
                    CustomMessageBox.Show(GlobalStart.SkinMain, "", seconds);
                });
                #endregion
                return;
            }

            #region 未检测到代理，恢复定时检测
            // Clears the warned state so that a later detection gets a fresh warning rather than
            // an immediate quit.
            IsNatPortal = false;
            DisTimer.Stop();
            if (!IpcTimer.Enabled)
            {
                IpcTimer.Start();
            }
            #endregion
        }

        #endregion
    }
}
