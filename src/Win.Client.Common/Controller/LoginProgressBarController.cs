/*
 * Runs a login pre-check by stepping a progress bar from a 30 ms thread-pool timer and acting when
 * the bar reaches certain values. The timer callback posts ThreadingBar to the bar's UI thread,
 * and ThreadingBar shows status text, starts background checks of network addresses, a name from
 * BasHelper and the client update, then advances the bar. A background task writes m_LocalIP, and
 * later bar values read it. Any failed check calls ShowUpdate or the error branch of
 * OnClientUpdate, which stops the timer. Full success hands off to AuthBuss.StartOnLine, so
 * AuthBuss must be set before StartDetect.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Win.Client.Common.Business;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Resources;
using Win.OS.IpHlpApi;
using Win.WinSkin.Controls;

namespace Win.Client.Common.Controller
{
    public class LoginProgressBarController
    {
        private static bool m_StartReq;
        private static System.Threading.Timer timerWait;
        private static bool m_ok;

        /// <summary>
        /// Looked up by name on each access, so it is null until the control exists in
        /// GlobalStart.SkinMain.
        /// </summary>
        private static WinProgressBarEx ProgressBar
        {
            get { return ControlHelper.FindControl(GlobalStart.SkinMain, "loginPorgress") as WinProgressBarEx; }
        }

        /// <summary>
        /// Written by ThreadGetAllAddress on a background task and read at bar values 39 and 59, so
        /// those checks see the empty default if the lookup started at 19 has not finished.
        /// </summary>
        private static string m_LocalIP="";

        public static AuthBuss AuthBuss { get; set; }

        /// <summary>
        /// 开始检查
        /// </summary>
        public static void StartDetect()
        {
            // Due time 0 fires the first tick at once, then every 30 ms until StopDetect.
            timerWait = new System.Threading.Timer(new TimerCallback(CheckWait), null, 0, 30);
        }

        /// <summary>
        /// 检查等待
        /// </summary>
        /// <param name="state"></param>
        private static void CheckWait(object state)
        {
            var progressBar = ProgressBar;
            if (progressBar != null)
            {
                MethodInvoker methodInvoker = ThreadingBar;

                // Runs on a thread-pool thread, so the work is posted to the control's UI thread
                // without waiting for it.
                ProgressBar.BeginInvoke(methodInvoker);
            }
        }


        /// <summary>
        /// 执行变化
        /// </summary>
        public static void ThreadingBar()
        {
            if (ProgressBar == null)
            {
                return;
            }

            var n = ProgressBar.Value;

            // Each branch fires only when the bar lands exactly on its value, so the sequence
            // depends on the bar's starting value and step.
            if (n == 1)
            {
                GlobalStart.ShowLoginMessage(StringResource.LoginDetectLan);
                var lblHint = ControlHelper.FindControl(GlobalStart.SkinMain, "lblHint");
                lblHint.BackColor = Color.FromArgb(40, 203, 255);
                lblHint.ForeColor = Color.White;
            }
            else if (n == 19)
            {
                // The address lookup runs off the UI thread so the bar keeps moving while it
                // works.
                Task task = new Task(() => ThreadGetAllAddress());
                task.Start();
            }
            else if (n == 20)
            {
                GlobalStart.ShowLoginMessage(StringResource.LoginDetectDHCP);
            }
            else if (n == 39)
            {
                // Compares the address stored by the task started at 19 against the "100." prefix.
                if (m_LocalIP.StartsWith("100."))
                {
                    var label = ControlHelper.FindControl(GlobalStart.SkinMain, "lblHint") as WinLabel;
                    ShowUpdate(label, StringResource.LoginErrorDHCP);
                }
            }
            else if (n == 59)
            {
                if (m_LocalIP.StartsWith("IP_ERROR_PREFIX"))
                {
                    var label = ControlHelper.FindControl(GlobalStart.SkinMain, "lblHint") as WinLabel;
                    ShowUpdate(label, StringResource.LoginErrorIPError);
                }
            }
            else if (n == 69)
            {
                GlobalStart.ShowLoginMessage(StringResource.LoginDetectService);
            }
            else if (n == 79)
            {
                // A null or empty name shows the error from a separate task instead of in this UI
                // callback.
                if (string.IsNullOrEmpty(BasHelper.GetBasName()))
                {
                    Action<object> action = p =>
                    {
                        var label = ControlHelper.FindControl(GlobalStart.SkinMain, "lblHint") as WinLabel;
                        ShowUpdate(label, StringResource.LoginErrorBas);
                    };
                    Task task = new Task(action, null);
                    task.Start();
                }
            }
            else if (n == 80)
            {
                GlobalStart.ShowLoginMessage(StringResource.LoginDetectUpdater);
            }
            else if (n == 95)
            {
                // The update request runs on a task, and its result arrives in OnClientUpdate.
                Task task = new Task(() => CheckUpdate());
                task.Start();
            }
            else if (n == 100)
            {
                StopDetect();
            }

            // Runs after every branch, including 100, where the timer has already been stopped.
            ProgressBar.PerformStep();
        }


        /// <summary>
        /// 请求客户端更新信息
        /// </summary>
        private static void CheckUpdate()
        {
            PortalClientUpdateReq updateReq = new PortalClientUpdateReq();
            updateReq.curr_var = System.Windows.Forms.Application.ProductVersion;
            updateReq.os_type = "Windows";
            updateReq.user_name = AuthBuss.Name;

            PortalHelper.GetClientUpdate(updateReq, OnClientUpdate);
        }

        /// <summary>
        /// 处理更新检查结果
        /// </summary>
        /// <param name="res"></param>
        private static void OnClientUpdate(PortalClientUpdateRes res)
        {
            // Three outcomes: an error stops the check and shows the fault view, is_update "1"
            // stores the response for the update button, and anything else reports success and
            // starts going online.
            if (res.IsError)
            {
                StopDetect();
                var label = ControlHelper.FindControl(GlobalStart.SkinMain, "lblHint") as WinLabel;
                GlobalStart.ShowUINull(() =>
                {
                    label.BackColor = Color.FromArgb(255, 254, 185);
                    label.ForeColor = Color.FromArgb(175, 120, 15);
                });
                GlobalStart.ShowLoginMessage(res.ErrorMessage);
                GlobalStart.ShowUINull(GlobalStart.HideLoading, GlobalStart.ShowFaultMain, GlobalStart.GetUserData);
            }
            else if (res.is_update == "1")
            {
                //是否需要进行更新了
                StopDetect();
                var label = ControlHelper.FindControl(GlobalStart.SkinMain, "lblHint") as WinLabel;
                GlobalStart.ShowUINull(() =>
                {
                    label.BackColor = Color.FromArgb(255, 254, 185);
                    label.ForeColor = Color.FromArgb(175, 120, 15);
                });
                GlobalStart.PortalClientUpdateRes = res;
                GlobalStart.ShowLoginMessage(StringResource.LoginErrorUpdater);
                GlobalStart.ShowUINull(GlobalStart.HideLoading, GlobalStart.ShowUpdateButton, GlobalStart.CleanTab);
            }
            else
            {
                Action<object> action = p =>
                {
                    GlobalStart.ShowLoginMessage(StringResource.LoginDetectSuccess);
                    // Passed to GlobalStart.RunThread instead of being called here, so it runs
                    // through that helper.
                    GlobalStart.RunThread(AuthBuss.StartOnLine);
                };
                Task task = new Task(action, null);
                task.Start();
            }
        }

        /// <summary>
        /// 停止检查
        /// </summary>
        public static void StopDetect()
        {
                // An infinite due time disables the timer; the 1000 ms period has no effect then.
                // timerWait is null until StartDetect runs.
                timerWait.Change(Timeout.Infinite, 1000);

        }

        private static void ThreadGetAllAddress()
        {
            var list = IpHelper.GetAllAddress();
            var label = ControlHelper.FindControl(GlobalStart.SkinMain, "lblHint") as WinLabel;

            // For example, two addresses give a count of 2, which shows the two-network message
            // and stops the check without setting m_LocalIP.
            if (list.Count>1)
            {
                m_ok = true;
                ShowUpdate(label, StringResource.LoginErrorTwoLan);
                return;
            }

            if (list.Count==0)
            {
                ShowUpdate(label, StringResource.LoginErrorNoLan);
                return;
            }

            // Only a single address is stored, so the checks at 39 and 59 test this one value.
            m_LocalIP = list[0];
            if (m_LocalIP.StartsWith("100."))
            {
                ShowUpdate(label, StringResource.LoginErrorNoLanWifiOpen);
            }
        }

        /// <summary>
        /// Shared failure path: recolours the hint, shows the message, stops the timer, then
        /// switches to the help view, hides loading and loads user data.
        /// </summary>
        private static void ShowUpdate(Control label, string message)
        {
            GlobalStart.ShowUINull(() =>
            {
                label.BackColor = Color.FromArgb(255, 254, 185);
                label.ForeColor = Color.FromArgb(175, 120, 15);
            });
            GlobalStart.ShowLoginMessage(message);
            StopDetect();
            GlobalStart.ShowUINull(GlobalStart.ShowHelpMain);
            GlobalStart.ShowUINull(GlobalStart.HideLoading, GlobalStart.GetUserData);
        }
    }
}
