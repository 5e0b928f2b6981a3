using System;
using System.Linq;
using Win.Client.Common;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Resources;
using Xunit;

namespace Win.Client.Tests
{
    public class LoginTests
    {
        [Fact]
        public void StartShowsTheLoginWindowWithTheSavedAccount()
        {
            Harness.InDomain(StartShowsTheLoginWindowWithTheSavedAccountScenario);
        }

        static void StartShowsTheLoginWindowWithTheSavedAccountScenario()
        {
            using (var h = new Harness())
            {
                DataHelper.SaveUser(new User { Name = "zhangsan", PassWord = "123456" });
                h.Start();
                Assert.Equal("zhangsan", h.Find("nameTextBox").Text);
                Assert.Equal("123456", h.Find("passwordTextBox").Text);
                foreach (var name in new[] { "btnlogin", "centerLogo", "nomalTabButton", "QRTabButton", "checkUser", "misCheckPassword" })
                    Assert.NotNull(h.Find(name));
            }
        }

        [Fact]
        public void AccountLoginDetectsThenAuthenticatesAndShowsTheMainScreen()
        {
            Harness.InDomain(AccountLoginDetectsThenAuthenticatesAndShowsTheMainScreenScenario);
        }

        static void AccountLoginDetectsThenAuthenticatesAndShowsTheMainScreenScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Login("zhangsan", "123456");
                Harness.WaitFor(() => h.Hint == StringResource.LoginDetectLan, "detection message", 5);
                h.WaitOnline();
                Assert.Single(h.Requests("/updateClient"));
                var auth = h.Requests("/getAuth").Single().Parameters;
                Assert.Equal("123456", auth["password"]);
                Assert.Equal("BAS-TEST", auth["bas_name"]);
                foreach (var name in new[] { "wpbImage", "welMessage", "btnOffLine", "tabPanel", "webBrowser" })
                    Assert.NotNull(h.Find(name));
                foreach (var name in new[] { "nomalTabButton", "btnlogin", "checkUser", "misCheckPassword" })
                    Assert.Null(h.Find(name));
                Assert.Equal(GlobalStart.SessionID, DataHelper.GetUser().SessionID);
            }
        }

        [Fact]
        public void EmptyFieldIsRefusedBeforeAnyRequest()
        {
            Harness.InDomain(EmptyFieldIsRefusedBeforeAnyRequestScenario);
        }

        static void EmptyFieldIsRefusedBeforeAnyRequestScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Login("zhangsan", "");
                Assert.Equal(StringResource.LoginNullError, h.Hint);
                Assert.Empty(h.Portal.Requests);
            }
        }

        [Fact]
        public void RefusedLoginShowsThePortalsMessageAndRetryLogsIn()
        {
            Harness.InDomain(RefusedLoginShowsThePortalsMessageAndRetryLogsInScenario);
        }

        static void RefusedLoginShowsThePortalsMessageAndRetryLogsInScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Login("zhangsan", "wrong");
                Harness.WaitFor(() => h.Find("btnrest") != null && h.Hint == "密码错误", "fault screen");
                Assert.False(GlobalStart.IsOnLine);
                Assert.Null(h.Find("btnlogin"));
                Harness.Ui(() => GlobalStart.SkinMain.FindControl("passwordTextBox").Text = "123456");
                h.Click("btnrest");
                h.WaitOnline();
            }
        }

        [Fact]
        public void SavedLiveSessionSkipsAuthentication()
        {
            Harness.InDomain(SavedLiveSessionSkipsAuthenticationScenario);
        }

        static void SavedLiveSessionSkipsAuthenticationScenario()
        {
            using (var h = new Harness())
            {
                string session = h.OpenSession("zhangsan", "123456");
                DataHelper.SaveUser(new User { Name = "zhangsan", PassWord = "123456", SessionID = session });
                h.Start().Click("btnlogin");
                h.WaitOnline();
                Assert.Single(h.Requests("/onlineUserInfo.do"));
                Assert.Single(h.Requests("/getAuth"));
                h.Click("btnOffLine");
                h.WaitForRequest("/cancelAuth", "session_id=" + session);
            }
        }

        [Fact]
        public void RememberedAccountIsSavedOnlyWhenChecked()
        {
            Harness.InDomain(RememberedAccountIsSavedOnlyWhenCheckedScenario);
        }

        static void RememberedAccountIsSavedOnlyWhenCheckedScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Login("zhangsan", "123456");
                h.WaitOnline();
                Assert.Equal("zhangsan", DataHelper.GetUser().Name);
            }
            using (var h = new Harness(Environment.CurrentDirectory).Start())
            {
                Assert.Equal("zhangsan", h.Find("nameTextBox").Text);
                h.Click("checkUser");
                h.Login("lisi", "654321");
                h.WaitOnline();
                Assert.Equal("zhangsan", DataHelper.GetUser().Name);
            }
        }
    }
}
