using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Win.Client.Common;
using Win.Client.Common.Controls;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Resources;
using Win.WinSkin.Controls;
using Win.WinSkin.DirectUI;
using Xunit;

namespace Win.Client.Tests
{
    /// <summary>SMS password, QR login, offline, main tabs and help, driven on the program's own window.</summary>
    public class ScreenTests
    {
        [Fact]
        public void SmsPasswordIsSentCountedDownAndLogsIn()
        {
            Harness.InDomain(SmsPasswordIsSentCountedDownAndLogsInScenario);
        }

        static void SmsPasswordIsSentCountedDownAndLogsInScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Click("misCheckPassword");
                Assert.NotNull(h.Find("btnmis"));
                Harness.Ui(() => GlobalStart.SkinMain.FindControl("nameTextBox").Text = "13800138000");
                h.Click("btnmis");
                Harness.WaitFor(() => h.Hint == StringResource.LoginPwdSuccess, "code sent");
                Assert.Equal("13800138000", h.Requests("/smsPlatform").Single().Parameters["userId"]);
                Harness.WaitFor(() => !h.Find("btnmis").Enabled && h.Find("btnmis").Text.EndsWith("秒"), "countdown");
                h.Login("13800138000", GlobalStart.DynamicPwd);
                h.WaitOnline();
                Assert.Null(h.Find("btnmis"));
            }
        }

        [Fact]
        public void SmsPasswordRulesAndUncheck()
        {
            Harness.InDomain(SmsPasswordRulesAndUncheckScenario);
        }

        static void SmsPasswordRulesAndUncheckScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Click("misCheckPassword");
                Harness.Ui(() => GlobalStart.SkinMain.FindControl("nameTextBox").Text = "1380013800");
                h.Click("btnmis");
                Assert.Equal(StringResource.LoginPhoneError, h.Hint);
                Assert.Empty(h.Portal.Requests);
                Harness.Ui(() => GlobalStart.SkinMain.FindControl("nameTextBox").Text = "13700137000");
                h.Click("btnmis");
                Harness.WaitFor(() => h.Hint == string.Format(StringResource.LoginPwdFaliseNode, "手机号未注册"), "refusal");
                var mis = h.Find("btnmis");
                h.Click("misCheckPassword");
                Assert.Null(h.Find("btnmis"));
                Assert.True(mis.IsDisposed);
            }
        }

        static string Phone(Harness h, string action)
        {
            using (var web = new WebClient())
                return web.DownloadString(Win.Framework.Http.HttpClient.BaseUrl + "/phone/qr?user=zhangsan&action=" + action + "&uuid=" + GlobalStart.QRString);
        }

        static string QrTip { get { return Harness.Ui(() => { var l = GlobalStart.SkinMain.FindControl("qrMessLable"); return l == null ? null : l.Text; }); } }

        [Fact]
        public void QrCodeIsScannedConfirmedAndLogsIn()
        {
            Harness.InDomain(QrCodeIsScannedConfirmedAndLogsInScenario);
        }

        static void QrCodeIsScannedConfirmedAndLogsInScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Click("QRTabButton");
                Harness.WaitFor(() => h.Find("qrMainPanel") != null && !string.IsNullOrEmpty(GlobalStart.QRString), "QR code");
                Assert.NotNull(((PictureBox)h.Find("qrMainPanel")).BackgroundImage);
                foreach (var name in new[] { "btnlogin", "checkUser", "misCheckPassword" })
                    Assert.Null(h.Find(name));
                Phone(h, "scan");
                Harness.WaitFor(() => QrTip == StaticVariable.qrScannedTip && h.Find("qrStatusImage") != null, "scanned tip");
                Phone(h, "confirm");
                h.WaitOnline();
                Assert.NotNull(h.Find("btnOffLine"));
                Assert.Equal("zhangsan", GlobalStart.UserName);
                Assert.Equal(GlobalStart.SessionID, DataHelper.GetUser().SessionID);
            }
        }

        [Fact]
        public void ExpiredQrCodeIsRenewedAndNormalTabReturnsToTheLoginForm()
        {
            Harness.InDomain(ExpiredQrCodeIsRenewedAndNormalTabReturnsToTheLoginFormScenario);
        }

        static void ExpiredQrCodeIsRenewedAndNormalTabReturnsToTheLoginFormScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Portal.Data["qr_expire_seconds"] = 1;
                h.Click("QRTabButton");
                Harness.WaitFor(() => QrTip == StaticVariable.qrExpiredTip && h.Find("qrRestBtn") != null, "expired tip");
                h.Click("qrRestBtn");
                Harness.WaitFor(() => h.Requests("/getQRUuid").Length == 2 && h.Find("qrMainPanel") != null, "new code");
                string uuid = GlobalStart.QRString;
                h.Click("nomalTabButton");
                h.WaitForRequest("/setQrUuidLost", uuid);
                Harness.WaitFor(() => h.Find("nameTextBox") != null && h.Find("qrMainPanel") == null, "login form");
                Assert.Equal(1, h.Count("btnlogin"));
            }
        }

        [Fact]
        public void OfflineEndsTheSessionAndReturnsToTheLoginScreen()
        {
            Harness.InDomain(OfflineEndsTheSessionAndReturnsToTheLoginScreenScenario);
        }

        static void OfflineEndsTheSessionAndReturnsToTheLoginScreenScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Login("zhangsan", "123456");
                h.WaitOnline();
                string session = GlobalStart.SessionID;
                h.Click("btnOffLine");
                h.WaitForRequest("/cancelAuth", "quit_type=强制下线退出");
                Assert.Equal(session, h.Requests("/cancelAuth").Single().Parameters["session_id"]);
                Harness.WaitFor(() => !GlobalStart.IsOnLine && h.Find("nameTextBox") != null && h.Find("tmTime") == null, "login screen");
                Assert.Null(DataHelper.GetUser().SessionID);
                Assert.Equal(1, h.Count("btnlogin"));
                h.Click("misCheckPassword");
                Assert.NotNull(h.Find("btnmis"));
            }
        }

        static string[] SelectedTabs()
        {
            var tabs = Harness.Ui(() => ((WinPanel)GlobalStart.SkinMain.FindControl("tabPanel")).DuiControlCollection.OfType<UIButton>().ToArray());
            return tabs.Where(b => true.Equals(b.Tag)).Select(b => b.Text).ToArray();
        }

        [Fact]
        public void MainTabClickSelectsThatTab()
        {
            Harness.InDomain(MainTabClickSelectsThatTabScenario);
        }

        static void MainTabClickSelectsThatTabScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Login("zhangsan", "123456");
                h.WaitOnline();
                h.ClickTab("tabPanel", "帮助中心");
                Assert.Equal(new[] { "帮助中心" }, SelectedTabs());
            }
        }

        static long Pixels(Image image)
        {
            var bitmap = (Bitmap)image;
            long sum = 0;
            for (int x = 0; x < bitmap.Width; x += 7)
                for (int y = 0; y < bitmap.Height; y += 7)
                    sum = sum * 31 + bitmap.GetPixel(x, y).ToArgb();
            return sum;
        }

        /// <summary>An empty BAS name fails the detection.</summary>
        [Fact]
        public void DetectionFailureOffersHelpAndEachHelpTabShowsItsPicture()
        {
            Harness.InDomain(HelpScenario, "");
        }

        static void HelpScenario()
        {
            Control.CheckForIllegalCrossThreadCalls = true; // a control changed off the UI thread throws, as on Windows under a debugger
            using (var h = new Harness().Start())
            {
                h.Login("zhangsan", "123456");
                Harness.WaitFor(() => h.Find("btnHelper") != null && h.Hint == StringResource.LoginErrorBas, "help button");
                Assert.Empty(h.Requests("/getAuth"));
                h.Click("btnHelper");
                Harness.WaitFor(() => h.Find("mainPanel") != null, "help screen");
                Assert.NotNull(h.Find("wpbImage"));
                foreach (var name in new[] { "btnlogin", "checkUser", "misCheckPassword", "btnHelper", "nomalTabButton", "QRTabButton" })
                    Assert.Null(h.Find(name));
                h.ClickTab("tabPanel", StringResource.HelpPcWifi);
                Harness.WaitFor(() => Pixels(((PictureBox)h.Find("mainPanel").Controls[0]).Image) == Pixels(HelpResource.PC机连接无线网络方法x), "wireless picture");
                var wireless = Harness.Ui(() => h.Find("mainPanel").Controls[0]);
                h.ClickTab("tabPanel", StringResource.HelpMao);
                Harness.WaitFor(() => Pixels(((PictureBox)h.Find("mainPanel").Controls[0]).Image) == Pixels(HelpResource.光猫连接方法), "modem picture");
                Assert.True(wireless.IsDisposed);
                Assert.Equal(new[] { StringResource.HelpMao }, SelectedTabs());
            }
        }
    }
}
