/*
 * Handles clicks on the login window's title buttons (close, minimize, help, update), its login
 * buttons and the button that requests a dynamic password. Each static handler reads the account
 * and password controls by name, checks them and passes the work to a business class (QuitBuss,
 * LoginProgressBarBuss, DynamicPwdBuss) or to GlobalStart. Closing while online runs a sign-off
 * step on a separate thread. Closing while offline, or after starting the updater, ends the
 * process at once.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Win.Client.Common.Business;
using Win.Client.Common.Controls;
using Win.Client.OSManager;
using Win.Client.Resources;
using Win.WinSkin.Controls;
using Win.WinSkin.Forms;

namespace Win.Client.Common.Controller
{
    /// <summary>
    /// 标题按钮 和发送动态密码
    /// </summary>
    public class LoginButtonController
    {
        #region  标题按钮 ==================================

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btnclose_Click(object sender, EventArgs e)
        {
            // When online, the process is not killed here. The close is recorded, a loading view
            // is shown and StartOFFLine runs through GlobalStart.RunThread.
            if (GlobalStart.IsOnLine)
            {
                GlobalStart.IsClose = true;

                QuitBuss buess = new QuitBuss();
                GlobalStart.ShowUINull(GlobalStart.ShowLoading);

                // The quit type is set before the thread is started, so the value is already in
                // place when StartOFFLine begins.
                GlobalStart.QUIT_TYPE = StringResource.QuitOnline;

                GlobalStart.RunThread(buess.StartOFFLine);
            }
            else
            {
                // When offline, the process is ended immediately, which skips normal form closing
                // and disposal.
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btnmini_Click(object sender, EventArgs e)
        {

            GlobalStart.SkinMain.skin.WindowState = FormWindowState.Minimized;
         
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btnlogin_Click(object sender, EventArgs e)
        {
            // This handler must only be attached to a WinButton. Any other sender becomes null
            // here, and Login would then throw when it reads Parent.
            WinButton btn = sender as WinButton;

            Login(btn);
        }

        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btnrest_Click(object sender, EventArgs e)
        {
            WinButton btn = sender as WinButton;

            Login(btn);
        }

        /// <summary>
        /// 登录处理操作
        /// </summary>
        /// <param name="button"></param>
        static void Login(Control button)
        {
            // The fields are looked up among the clicked button's parent, so the button must share
            // a container with them. The account is trimmed, but the password is used exactly as
            // typed.
            string employee_account = button.Parent.FindControl(StringResource.LoginEmployeeAccount).Text.Trim();
            string employee_password = button.Parent.FindControl(StringResource.LoginEmployeePassword).Text;
            // For example, an account of "   " trims to empty, so LoginNullError is shown and no
            // login is attempted.
            if (string.IsNullOrEmpty(employee_account) || string.IsNullOrEmpty(employee_password))
            {
                GlobalStart.ShowLoginMessage(StringResource.LoginNullError);
                return;
            }
            LoginProgressBarBuss loginbuess = new LoginProgressBarBuss();
            loginbuess.CheckOnline(employee_account.Trim(), employee_password);
        }


        /// <summary>
        /// 故障  暂时没用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void BtnFault_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void BtnUpdate_Click(object sender, EventArgs e)
        {
            // The update URL is passed to the upgrade program as its command-line argument.
            string args = GlobalStart.PortalClientUpdateRes.update_url;
            string path = System.IO.Path.Combine(Application.StartupPath, "UpgradePortalClient.exe");
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(path, args);
            // With UseShellExecute off, the file at this path is started directly as an
            // executable.
            p.StartInfo.UseShellExecute = false;
            p.Start();
            // The client exits right after starting the updater, without waiting for it.
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// 帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void BtnHelper_Click(object sender, EventArgs e)
        {
            GlobalStart.ShowUINull(GlobalStart.ShowHelp);
  
        }
        #endregion

        #region  发送动态密码 ==============================

        /// <summary>
        /// 发送动态密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btnmis_Click(object sender, EventArgs e)
        {
            MisButton button = sender as MisButton;

            // Unlike Login, this looks up the account field from SkinMain rather than from the
            // button's parent.
            Control ctlEmployeeAccount = GlobalStart.SkinMain.FindControl(StringResource.LoginEmployeeAccount);
            string employee_account = ctlEmployeeAccount.Text.Trim();
            // The trimmed account must match the phone pattern. On a mismatch, only the error is
            // shown and the button is left unchanged.
            if (!Regex.IsMatch(employee_account, StringResource.RegExLoginPhone))
            {
                GlobalStart.ShowLoginMessage(StringResource.LoginPhoneError);
                return;
            }

            GlobalStart.RemoveLoginMessage();

            // The timestamp and waiting image are set, and the button is disabled, before the
            // timer starts and the request thread is launched.
            button.DateTimeDynamicPwd = DateTime.Now;
            button.NormalImage = ImageResource.重新获取_等待;

            button.Enabled = false;

            button.StartTimer();

            // The account is read and trimmed again, which gives the same value that was checked
            // above.
            DynamicPwdBuss buess = new DynamicPwdBuss(ctlEmployeeAccount.Text.Trim());

            buess.CreateGetDynamicPwdThread();
        }
        #endregion

        #region  构造方法 ==================================


        /// <summary>
        /// 构造方法
        /// </summary>
        public LoginButtonController()
        {
        }

        #endregion
    }
}
