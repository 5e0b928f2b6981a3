/*
 * Holds the client's login and session state in static members and swaps the screens of one form,
 * SkinMain, by adding controls built by factory classes and removing them by name through
 * ControlHelper.FindControl. SkinMain and SynchronizationContext must be set before any screen
 * method runs, since every method reaches the form through them. A screen change usually clears
 * first (CleanMain, CleanTab, HideCentLogo, HideMain) and then adds the new controls. Work runs on
 * background threads through RunThread, and ShowUINull and ShowLoginMessage post UI changes back
 * through SynchronizationContext when called off the form's thread. The business objects are
 * created lazily on first access and kept for the process lifetime.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Management;
using System.ServiceProcess;
using System.Threading;
using Win.Client.Common.Business;
using Win.WinSkin.Forms;
using Win.WinSkin.Controls;

using Win.Client.Common.FormView;

using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.OSManager;
namespace Win.Client.Common
{
    public class GlobalStart
    {
        /// <summary>
        /// Backing fields for the lazily created business objects; each stays null until its
        /// property is first read, then the same instance is returned on every later read.
        /// </summary>
        private static USBBuss usbBuss;
        private static AntiPorxyBuss antiPorxyBuss;
        private static NatBuss natBuss;
        private static WifiBuss wifiBuss;

        public static string QUIT_TYPE;

        public static USBBuss USBBuss
        {
            get
            {
                if (usbBuss == null)
                {
                    usbBuss = new USBBuss();
                }
                return GlobalStart.usbBuss;
            }
        }

        /// <summary>
        /// 存储
        /// </summary>
        public static bool IsSaveUser { get; set; }
        /// <summary>
        /// 记录动态口令
        /// </summary>
        public static String DynamicPwd { get; set; }

        public static AntiPorxyBuss AntiPorxyBuss
        {
            get
            {
                if (antiPorxyBuss == null)
                {
                    // UserName is read only here, on first access, so it must be set before
                    // AntiPorxyBuss is first used; later changes to UserName do not reach the
                    // existing instance.
                    antiPorxyBuss = new AntiPorxyBuss(UserName);
                }
                return GlobalStart.antiPorxyBuss;
            }
        }
        public static NatBuss NatBuss
        {
            get
            {
                if (natBuss == null)
                {
                    natBuss = new NatBuss();
                }
                return GlobalStart.natBuss;
            }
        }
        public static WifiBuss WifiBuss
        {
            get
            {
                if (wifiBuss == null)
                {
                    wifiBuss = new WifiBuss();
                }
                return GlobalStart.wifiBuss;
            }
        }


        /// <summary>
        /// Used by ShowUINull and ShowLoginMessage to post work when SkinMain.InvokeRequired is
        /// true, so it must be the context of the thread that owns SkinMain.
        /// </summary>
        public static System.Threading.SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// 创建窗体
        /// </summary>
        public static SkinMain SkinMain { get; set; }


        /// <summary>
        /// 表示是否上线
        /// </summary>
        public static bool IsOnLine { get; set; }

        public static bool IsPorxy { get; set; }

        public static string ErrorMessage { get; set; }

        public static string SessionID { get; set; }

        public static string UserName { get; set; }


        /// <summary>
        /// 动态口令
        /// </summary>
        public static bool IsDynamicPwd { get; set; }

        /// <summary>
        /// 表示窗口是否已消毁
        /// </summary>

        public static bool IsClose { get; set; }

        /// <summary>
        /// 升级
        /// </summary>
        public static PortalClientUpdateRes PortalClientUpdateRes { get; set; }


        /// <summary>
        /// 实名制认证
        /// </summary>
        public static string QRString { get; set; }

        /// <summary>
        /// 二维码错误信息
        /// </summary>
        public static string QRErrorString { get; set; }

        /// <summary>
        /// 扫描二维码状态  success
        /// </summary>
        public static string QRStuts { get; set; }





        #region 登录主面板

        /// <summary>
        /// Builds the login screen on SkinMain. The buttons, text boxes and check buttons are added
        /// on every call, while the logo and both tab buttons are added only when no control of
        /// that name exists yet, so they carry over from an earlier screen.
        /// </summary>
        public static void ShowLoginMain()
        {
            //右上的按钮
            SkinMain.Controls.Add(LoginHomeButton.NewLoginButton());
            SkinMain.Controls.Add(LoginHomeButton.NewCloseButton());
            SkinMain.Controls.Add(LoginHomeButton.NewMiniButton());

            SkinMain.Controls.Add(LoginHomeTextBox.NewNameTextBox());
            SkinMain.Controls.Add(LoginHomeTextBox.NewPasswordTextBox());

            SkinMain.Controls.Add(LoginCheckButton.NewCheckUser());
            SkinMain.Controls.Add(LoginCheckButton.NewMisCheckPassword());

            if (ControlHelper.FindControl(SkinMain, "centerLogo") == null)
            {
                //添加Logo图片
                SkinMain.Controls.Add(LoginHomeImage.NewCenterLogo());
            }

            if (ControlHelper.FindControl(SkinMain, "nomalTabButton") == null)
            {
                SkinMain.Controls.Add(LoginHomeTab.NewNomalTabButton());
            }

            if (ControlHelper.FindControl(SkinMain, "QRTabButton") == null)
            {
                SkinMain.Controls.Add(LoginHomeTab.NewQRTabButton());
            }

            // Takes away the QR and login panels so the account login controls are not covered.
            // ControlCollection.Remove ignores null, so a panel that is not found is skipped.
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "qrMainPanel"));
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "loginMainPanel"));

            SkinMain.Refresh();
        }
        #endregion

        #region 二维码面板

        /// <summary>
        /// Shows the QR login view: the QR picture box is added only when no qrMainPanel is found,
        /// and the helper picture only when no loginMainPanel is found, and then the message label
        /// is shown or updated.
        /// </summary>
        public static void ShowQRMain()
        {
            Control qrMainPanel = ControlHelper.FindControl(SkinMain, "qrMainPanel");
            if (qrMainPanel == null)
            {
                SkinMain.Controls.Add(MainQRImage.NewQRPictureBox());
            }
            else
            {
                qrMainPanel = MainQRImage.NewQRPictureBox();
            }

            Control loginMainPanel = ControlHelper.FindControl(SkinMain, "loginMainPanel");
            if (loginMainPanel == null)
            {
                SkinMain.Controls.Add(MainQRImage.NewQRHelperPictureBox());
            }

            ShowQRError();
        }

        /// <summary>
        /// Adds the QR reset button only if it is not already on the form, so repeated calls do not
        /// stack copies; HideQRRestBtn removes it again.
        /// </summary>
        public static void ShowQRRestBtn()
        {
            Control qrRestBtn = ControlHelper.FindControl(SkinMain, "qrRestBtn");
            if (qrRestBtn == null)
                SkinMain.Controls.Add(LoginHomeTab.NewQRRestButton());

        }

        public static void HideQRRestBtn()
        {
            Control qrRestBtn = ControlHelper.FindControl(SkinMain, "qrRestBtn");
            SkinMain.Controls.Remove(qrRestBtn);


        }

        #endregion

        #region QR面板错误信息

        /// <summary>
        /// Shows QRErrorString in the QR message label, reusing the existing qrMessLable when
        /// present and creating it otherwise, so the text can change without adding a second label.
        /// </summary>
        public static void ShowQRError()
        {

            WinLabelNomal label = ControlHelper.FindControl(SkinMain, "qrMessLable") as WinLabelNomal;
            if (label == null)
            {
                label = MainQRImage.NewQrMessLabel(QRErrorString);
                SkinMain.Controls.Add(label);
            }
            else
            {
                label.Text = QRErrorString;
            }
            // Index 1 in the control collection puts the label just behind the top control, which
            // ShowQRStatusPic places at index 0.
            SkinMain.Controls.SetChildIndex(label, 1);
            SkinMain.Refresh();

        }

        /// <summary>
        /// The status picture is replaced on every call, not reused: any old qrStatusImage is
        /// removed, a new one is built and put at index 0 so it is drawn above every other control.
        /// </summary>
        public static void ShowQRStatusPic()
        {
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "qrStatusImage"));
            WinGifBox qrStatusImagePic = MainQRImage.NewQRStatPictureBox();
            SkinMain.Controls.Add(qrStatusImagePic);
            SkinMain.Controls.SetChildIndex(qrStatusImagePic, 0);
            SkinMain.Refresh();
        }

        #endregion

        /// <summary>
        /// 启动线程
        /// </summary>
        /// <param name="action"></param>
        public static void RunThread(ThreadStart action)
        {

            // IsBackground lets the process end when the UI closes even if the action is still
            // running; the thread is not stored, so callers cannot join or wait for it.
            Thread thread = new Thread(action);

            thread.IsBackground = true;
            thread.Start();
        }


        /// <summary>
        /// 跨线程操作界面
        /// </summary>
        /// <param name="actions"></param>
        public static void ShowUINull(params Action[] actions)
        {

            // Off the UI thread the actions are posted and this method returns at once, before
            // they run; they then run on the UI thread in array order. On the UI thread they run
            // inline in the same order. An empty array does nothing either way.
            if (SkinMain.InvokeRequired)
            {

                SynchronizationContext.Post(state =>
                {
                    for (int i = 0; i < actions.Length; i++)
                    {
                        Action act = actions[i];
                        act();
                    }
                }, null);



                return;
            }

            foreach (Action act in actions)
            {

                act();
            }
        }


        /// <summary>
        /// 显示帮助
        /// </summary>
        public static void ShowHelp()
        {
            // Clears the logo, the login controls, the tab buttons and any hint label before the
            // help screen is added, so no login controls remain behind the help panel.
            HideCentLogo();
            CleanMain();
            CleanTab();
            RemoveLoginMessage();

            SkinMain.Controls.Add(MainImage.NewMiniLogo());
            SkinMain.Controls.Add(HelpTab.NewTabPanel());
            SkinMain.Controls.Add(HelpMainPanel.NewHelpPanel());

            SkinMain.Refresh();

        }

        /// <summary>
        /// 显示进度条
        /// </summary>
        public static void ShowProgressBar()
        {
            // A progress bar that is already shown is reused and reset to 0 rather than added
            // again, so a second login attempt starts from zero.
            WinProgressBarEx progress = ControlHelper.FindControl(SkinMain, "loginPorgress") as WinProgressBarEx;
            if (progress == null)
            {
                SkinMain.Controls.Add(LoginProgressBar.NewProgressBar());
            }
            else
            {
                progress.Value = 0;
            }
            SkinMain.Refresh();
        }

        /// <summary>
        /// 删除进度条
        /// </summary>
        public static void RemoveProgressBar()
        {
            WinProgressBarEx progress = ControlHelper.FindControl(SkinMain, "loginPorgress") as WinProgressBarEx;
            SkinMain.Controls.Remove(progress);

        }

        /// <summary>
        /// 清面板
        /// </summary>
        public static void CleanTab()
        {
            // Removes both login tab buttons; a tab that is not on the form comes back null and
            // Remove ignores it.
            Control defaultTabB = ControlHelper.FindControl(SkinMain, "nomalTabButton");
            Control QRTabB = ControlHelper.FindControl(SkinMain, "QRTabButton");
            SkinMain.Controls.Remove(defaultTabB);
            SkinMain.Controls.Remove(QRTabB);

            SkinMain.Refresh();

        }

        /// <summary>
        /// Clears the login, QR and main-panel controls in one pass. It leaves the loading image,
        /// the center logo and the tab buttons in place; those have their own methods (HideLoading,
        /// HideCentLogo, CleanTab).
        /// </summary>
        public static void CleanMain()
        {
            // Every control is looked up before any is removed; names that are missing give null,
            // and Remove ignores null.
            Control nameTextBox = ControlHelper.FindControl(SkinMain, "nameTextBox");
            Control passwordTextBox = ControlHelper.FindControl(SkinMain, "passwordTextBox");
            Control offline = ControlHelper.FindControl(SkinMain, "btnOffLine");
            Control tabPanel = ControlHelper.FindControl(SkinMain, "tabPanel");
            Control controlpanel = ControlHelper.FindControl(SkinMain, "mainPanel");
            Control progress = ControlHelper.FindControl(SkinMain, "loginPorgress");
            Control minImage = ControlHelper.FindControl(SkinMain, "wpbImage");
            Control updateBtn = ControlHelper.FindControl(SkinMain, "btnUpdate");
            Control restBtn = ControlHelper.FindControl(SkinMain, "btnrest");
            Control closeButton = ControlHelper.FindControl(SkinMain, "closeButton");
            Control label = ControlHelper.FindControl(SkinMain, "lblHint");
            Control qrMainPanel = ControlHelper.FindControl(SkinMain, "qrMainPanel");
            Control loginMainPanel = ControlHelper.FindControl(SkinMain, "loginMainPanel");
            Control qrMessLable = ControlHelper.FindControl(SkinMain, "qrMessLable");

            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "qrStatusImage"));
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "btnlogin"));
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "checkUser"));
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "misCheckPassword"));
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "btnmis"));
            SkinMain.Controls.Remove(ControlHelper.FindControl(SkinMain, "btnHelper"));

            HideQRRestBtn();

            SkinMain.Controls.Remove(nameTextBox);
            SkinMain.Controls.Remove(passwordTextBox);
            SkinMain.Controls.Remove(offline);
            SkinMain.Controls.Remove(tabPanel);
            SkinMain.Controls.Remove(controlpanel);
            SkinMain.Controls.Remove(progress);
            SkinMain.Controls.Remove(minImage);
            SkinMain.Controls.Remove(updateBtn);
            SkinMain.Controls.Remove(restBtn);
            SkinMain.Controls.Remove(closeButton);
            SkinMain.Controls.Remove(label);
            SkinMain.Controls.Remove(qrMainPanel);
            SkinMain.Controls.Remove(loginMainPanel);
            SkinMain.Controls.Remove(qrMessLable);

            SkinMain.Refresh();

        }

        /// <summary>
        /// 显示正在加载画面
        /// </summary>
        public static void ShowLoading()
        {
            // Clears the login controls first so that only the loading image remains over the form
            // background.
            CleanMain();

            Control loading = ControlHelper.FindControl(SkinMain, "loading");
            if (loading == null)
            {
                loading = LoginHomeImage.NewLoading();
            }
            SkinMain.Controls.Add(loading);
            // Index 0 brings the loading image to the front. This method does not call Refresh,
            // unlike most of the others.
            SkinMain.Controls.SetChildIndex(loading, 0);
        }

        public static void HideLoading()
        {
            Control loading = ControlHelper.FindControl(SkinMain, "loading");
            SkinMain.Controls.Remove(loading);

            SkinMain.Refresh();

        }

        public static void HideCentLogo()
        {
            Control centerlogoImage = ControlHelper.FindControl(SkinMain, "centerLogo");
            SkinMain.Controls.Remove(centerlogoImage);

            SkinMain.Refresh();
        }

        /// <summary>
        /// 显示恢复出厂设置页面
        /// </summary>
        public static void ShowRestMain()
        {

            // Builds the reset screen: the reset button, the login inputs and a hint label showing
            // ErrorMessage, so ErrorMessage must be set before this call. Nothing is checked for
            // duplicates, so callers clear the old controls first.
            SkinMain.Controls.Add(LoginHomeButton.NewRestButton());
            SkinMain.Controls.Add(LoginHomeTextBox.NewNameTextBox());
            SkinMain.Controls.Add(LoginHomeTextBox.NewPasswordTextBox());
            SkinMain.Controls.Add(LoginCheckButton.NewCheckUser());
            SkinMain.Controls.Add(LoginCheckButton.NewMisCheckPassword());
            SkinMain.Controls.Add(LoginHomeLabel.NewErrorLabel(ErrorMessage));//恢复出厂设置错误信息问题


            SkinMain.Refresh();

        }

        /// <summary>
        /// Same as ShowRestMain with a helper button added; ErrorMessage again supplies the hint
        /// label text.
        /// </summary>
        public static void ShowHelpMain()
        {

            SkinMain.Controls.Add(LoginHomeButton.NewRestButton());
            SkinMain.Controls.Add(LoginHomeButton.NewHelperButton());
            SkinMain.Controls.Add(LoginHomeTextBox.NewNameTextBox());
            SkinMain.Controls.Add(LoginHomeTextBox.NewPasswordTextBox());
            SkinMain.Controls.Add(LoginCheckButton.NewCheckUser());
            SkinMain.Controls.Add(LoginCheckButton.NewMisCheckPassword());
            SkinMain.Controls.Add(LoginHomeLabel.NewErrorLabel(ErrorMessage));


            SkinMain.Refresh();

        }

        /// <summary>
        /// Like ShowRestMain, except that the error label is added only when no lblHint is found.
        /// An existing hint label keeps its current text, and ErrorMessage is not applied to it.
        /// </summary>
        public static void ShowFaultMain()
        {
            SkinMain.Controls.Add(LoginHomeButton.NewRestButton());
            SkinMain.Controls.Add(LoginHomeTextBox.NewNameTextBox());
            SkinMain.Controls.Add(LoginHomeTextBox.NewPasswordTextBox());
            SkinMain.Controls.Add(LoginCheckButton.NewCheckUser());
            SkinMain.Controls.Add(LoginCheckButton.NewMisCheckPassword());
            if (ControlHelper.FindControl(SkinMain, "lblHint") == null)
            {
                SkinMain.Controls.Add(LoginHomeLabel.NewErrorLabel(ErrorMessage));
            }
            SkinMain.Refresh();

        }

        /// <summary>
        /// Builds the signed-in screen: mini logo, message and time labels, offline button, tab
        /// panel and browser. It does not call Refresh, so the caller decides when the form
        /// repaints.
        /// </summary>
        public static void ShowMain()
        {

            SkinMain.Controls.Add(MainImage.NewMiniLogo());
            SkinMain.Controls.Add(MainLable.NewMessLabel());
            SkinMain.Controls.Add(MainLable.NewTimeLabel());
            SkinMain.Controls.Add(MainButton.NewOffLineButton());
            SkinMain.Controls.Add(MainTab.NewTabPanel());
            SkinMain.Controls.Add(MainBrowser.NewWebBrowser());
        }

        public static void HideMain()
        {
            // Looks up the signed-in screen's controls by name and removes them, skipping names
            // that are not on the form.
            Control helperButton = ControlHelper.FindControl(SkinMain, "btnHelper");
            Control timeLable = ControlHelper.FindControl(SkinMain, "tmTime");
            Control minButton = ControlHelper.FindControl(SkinMain, "btnmini");
            Control broswPanel = ControlHelper.FindControl(SkinMain, "broswBackPanel");
            Control broswer = ControlHelper.FindControl(SkinMain, "webBrowser");
            Control cencelPanel = ControlHelper.FindControl(SkinMain, "cencelPanel");
            Control messLabel = ControlHelper.FindControl(SkinMain, "welMessage");

            SkinMain.Controls.Remove(helperButton);
            SkinMain.Controls.Remove(timeLable);
            SkinMain.Controls.Remove(minButton);
            SkinMain.Controls.Remove(broswPanel);
            SkinMain.Controls.Remove(broswer);
            SkinMain.Controls.Remove(cencelPanel);
            SkinMain.Controls.Remove(messLabel);

            SkinMain.Refresh();
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="errormessage"></param>
        public static void ShowLoginMessage(string errormessage)
        {

            // The message is captured in this closure so the same code can run either inline or
            // later through Post. The existing lblHint has its text replaced, and if it is missing
            // or is not a WinLabel, a new error label is added.
            Action showMessage = () =>
            {
                WinLabel label = ControlHelper.FindControl(SkinMain, "lblHint") as WinLabel;
                if (label == null)
                {
                    SkinMain.Controls.Add(LoginHomeLabel.NewErrorLabel(errormessage));
                }
                else
                {
                    label.Text = errormessage;
                }
            };

            // Called from a worker thread, the update is posted asynchronously and the method
            // returns before the label changes.
            if (SkinMain.InvokeRequired)
            {
                SynchronizationContext.Post(state => showMessage(), null);
                return;
            }

            showMessage();
        }

        /// <summary>
        /// 移除登录提示
        /// </summary>
        public static void RemoveLoginMessage()
        {
            // The control is removed only when it is found, so calling this with no hint on screen
            // does nothing.
            Control ctrl = ControlHelper.FindControl(SkinMain, "lblHint");
            if (ctrl != null)
            {
                SkinMain.Controls.Remove(ctrl);
            }
        }

        public static void ShowUpdateButton()
        {

            // Adds a new update button on every call, so calling it twice puts two buttons on the
            // form.
            SkinMain.Controls.Add(LoginHomeButton.NewUpdateButton());
        }
        /// <summary>
        /// 获取用户信息
        /// </summary>
        public static void GetUserData()
        {
            // Fills the login text boxes from the stored user, if there is one. The text boxes are
            // used without a null check, so this must run after ShowLoginMain or another method
            // that adds nameTextBox and passwordTextBox.
            User user = DataHelper.GetUser();
            if (user != null)
            {
                Control usernameTextBox = ControlHelper.FindControl(SkinMain, "nameTextBox");

                Control passWordTextBox = ControlHelper.FindControl(SkinMain, "passwordTextBox");
                usernameTextBox.Text = user.Name;
                passWordTextBox.Text = user.PassWord;
            }
        }

    }




}
