using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PortalServer;
using Win.Client.Common;
using Win.Client.Common.Business;
using Win.Client.Common.Controller;
using Win.WinSkin.Controls;
using Win.WinSkin.DirectUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Win.Client.Tests
{
    /// <summary>
    /// Each test: a fresh portal stand-in on a free loopback port, a fresh working folder (./Config, ./Usb, ...),
    /// and the program's own main window built by Program.CreateSkinMain on one UI thread.
    /// </summary>
    public class Harness : IDisposable
    {
        static Control invoker;
        public readonly Portal Portal = new Portal();
        public readonly string Folder;

        static Harness()
        {
            // No sound card here: the countdown dialog's question sound goes to ALSA's null device, else Mono's
            // player thread can block in native code and keep a scenario's AppDomain from unloading.
            string alsa = Path.Combine(Path.GetTempPath(), "wcl-alsa-null.conf");
            File.WriteAllText(alsa, "pcm.!default { type null }\n");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", alsa);
            var ready = new ManualResetEvent(false);
            Control control = null;
            var thread = new Thread(() => { control = new Control(); control.CreateControl(); ready.Set(); Application.Run(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = control;
        }

        public Harness(string folder = null)
        {
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "wcl-" + Guid.NewGuid().ToString("N"));
            int port = FreePort();
            Portal.Data["client_version"] = "0.0"; // the test host is the entry assembly here: no update unless a test asks
            Portal.Start(port);
            Win.Framework.Http.HttpClient.BaseUrl = "http://127.0.0.1:" + port;
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            GlobalStart.IsOnLine = false;
            GlobalStart.SessionID = null;
            GlobalStart.IsClose = false;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts the program's main window (login screen) as Program.Main does.</summary>
        public Harness Start()
        {
            Ui(() => Program.CreateSkinMain().Show());
            return this;
        }

        public static T Ui<T>(Func<T> func) { return (T)invoker.Invoke(func); }

        public static void Ui(Action action) { invoker.Invoke(action); }

        public Control Find(string name) { return Ui(() => GlobalStart.SkinMain.FindControl(name)); }

        public int Count(string name) { return Ui(() => GlobalStart.SkinMain.Controls.Cast<Control>().Count(c => c.Name == name)); }

        public string Hint { get { return Ui(() => { var label = GlobalStart.SkinMain.FindControl("lblHint"); return label == null ? null : label.Text; }); } }

        public static void WaitFor(Func<bool> condition, string what, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Ui(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }

        public void WaitForRequest(string path, string what = null, int seconds = 20)
        {
            WaitFor(() => Requests(path).Any(r => what == null || r.ToString().Contains(what)), path + " " + what, seconds);
        }

        /// <summary>Opens a session at the portal as another device would, returning its id.</summary>
        public string OpenSession(string user, string password)
        {
            using (var web = new WebClient())
                return (string)Newtonsoft.Json.Linq.JObject.Parse(web.DownloadString(Win.Framework.Http.HttpClient.BaseUrl + "/getAuth?user_name=" + user + "&password=" + password))["session_id"];
        }

        public PortalRequest[] Requests(string path)
        {
            lock (Portal.Requests) return Portal.Requests.Where(r => r.Path == path).ToArray();
        }

        public void Click(string name) { Ui(() => ((Button)GlobalStart.SkinMain.FindControl(name)).PerformClick()); }

        /// <summary>Clicks a windowless tab button the way the mouse does: through its host control.</summary>
        public void ClickTab(string panel, string text)
        {
            Ui(() =>
            {
                var host = (WinPanel)GlobalStart.SkinMain.FindControl(panel);
                var button = host.DuiControlCollection.OfType<UIButton>().First(b => b.Text == text);
                var at = new MouseEventArgs(MouseButtons.Left, 1, button.Location.X + 10, button.Location.Y + 10, 0);
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] { at });
            });
        }

        /// <summary>Types into the login form and clicks 登录, as the user does.</summary>
        public void Login(string name, string password)
        {
            Ui(() =>
            {
                GlobalStart.SkinMain.FindControl("nameTextBox").Text = name;
                GlobalStart.SkinMain.FindControl("passwordTextBox").Text = password;
            });
            Click("btnlogin");
        }

        /// <summary>
        /// Runs a scenario in an AppDomain of its own with the test settings (BasName replaced): a fresh start of the
        /// program, whose statics (GlobalStart, the monitors) and settings are per AppDomain. Under Mono a domain's
        /// settings were seen to become unreadable after the monitors had run in it.
        /// </summary>
        public static void InDomain(CrossAppDomainDelegate scenario, string basName = "BAS-TEST")
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("BAS-TEST", basName));
            var domain = AppDomain.CreateDomain("scenario", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try { domain.DoCallBack(scenario); }
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Shortens the period of a monitor's timer (30 s / 2 min in the program) so a test needn't wait for it.</summary>
        public static void Period(object buss, string timer, double milliseconds)
        {
            ((System.Timers.Timer)buss.GetType().GetField(timer, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(buss)).Interval = milliseconds;
        }

        public static bool DialogShown { get { return Ui(() => Application.OpenForms.OfType<Win.Client.Common.Controls.MessageBoxTimer>().Any(f => f.Visible)); } }

        public void WaitOnline()
        {
            try { WaitFor(() => GlobalStart.IsOnLine && GlobalStart.SkinMain.FindControl("tmTime") != null, "main screen"); }
            catch (TimeoutException) { throw new TimeoutException("no main screen; the window says: " + Hint); }
        }

        public void Dispose()
        {
            GlobalStart.USBBuss.StopUSBPorxy();
            GlobalStart.NatBuss.StopNatPorxy();
            GlobalStart.WifiBuss.StopWifiPorxy();
            GlobalStart.AntiPorxyBuss.StopAntPorxy();
            QRBuss.StopTimer();
            Ui(() =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    form.FormClosed -= FormLoadController.SkinMain_Closed;
                    form.Dispose();
                }
            });
            Portal.Stop();
        }
    }
}
