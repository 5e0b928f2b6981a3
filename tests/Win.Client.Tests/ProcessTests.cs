using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Resources;
using Xunit;

namespace Win.Client.Tests
{
    /// <summary>
    /// Jobs whose code ends the process: the real client runs as a child process in a copy of the
    /// test output folder and is clicked with xdotool, as a user does.
    /// </summary>
    public class ProcessTests : IDisposable
    {
        readonly Harness h = new Harness();
        readonly string folder = Path.Combine(Path.GetTempPath(), "wcp-" + Guid.NewGuid().ToString("N"));
        readonly List<Process> children = new List<Process>();
        readonly List<string> seen = new List<string>();

        public ProcessTests()
        {
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            string config = Path.Combine(folder, "Win.Client.exe.config");
            XDocument doc = XDocument.Load(config);
            foreach (XElement add in doc.Descendants("add"))
            {
                if ((string)add.Attribute("key") == "PortalUrl") add.SetAttributeValue("value", Win.Framework.Http.HttpClient.BaseUrl);
                if ((string)add.Attribute("key") == "InstancePort") add.SetAttributeValue("value", Harness.FreePort());
            }
            doc.Save(config);
        }

        void SaveAccount()
        {
            Environment.CurrentDirectory = folder;
            DataHelper.SaveUser(new User { Name = "zhangsan", PassWord = "123456" });
            Environment.CurrentDirectory = h.Folder;
        }

        /// <summary>Starts the client in the copy; windows already shown are noted so that only its own are found.</summary>
        Process Run()
        {
            seen.AddRange(Windows("."));
            var info = new ProcessStartInfo("mono", "Win.Client.exe") { WorkingDirectory = folder, UseShellExecute = false };
            Process p = Process.Start(info);
            children.Add(p);
            return p;
        }

        static string Xdotool(string args)
        {
            var info = new ProcessStartInfo("timeout", "30 xdotool " + args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        static string[] Windows(string pattern)
        {
            return Xdotool("search --onlyvisible --name " + pattern).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Waits (at most 30 s) until a new window with this exact title is shown; returns its id.</summary>
        string Window(string title)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            string id;
            while ((id = Windows("^" + Regex.Escape(title) + "$").Except(seen).FirstOrDefault()) == null)
            {
                Assert.True(DateTime.Now < end, "no window " + title);
                Thread.Sleep(200);
            }
            seen.Add(id);
            Thread.Sleep(1000); // let the form finish loading its controls
            return id;
        }

        static void Click(string window, int x, int y)
        {
            Xdotool(string.Format("mousemove --window {0} {1} {2} click 1", window, x, y));
        }

        void WaitForRequest(string path)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (h.Requests(path).Length == 0)
            {
                Assert.True(DateTime.Now < end, "portal never got " + path);
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void SecondCopyShowsTheAlreadyRunningFormAndTheFirstKeepsRunning()
        {
            Process first = Run();
            Window("Win.Client");
            Process second = Run();
            Window("Win.Common");
            Assert.False(first.HasExited);
            Assert.False(second.HasExited);
        }

        [Fact]
        public void CloseButtonOfflineExitsWithoutQuitting()
        {
            Process client = Run();
            Click(Window("Win.Client"), 777, 20);
            Assert.True(client.WaitForExit(30000), "client still running");
            Assert.Empty(h.Requests("/cancelAuth"));
        }

        [Fact]
        public void CloseButtonOnlineQuitsAtThePortalThenExits()
        {
            SaveAccount();
            Process client = Run();
            string window = Window("Win.Client");
            Click(window, 399, 500);
            WaitForRequest("/checkProxy");
            Click(window, 777, 20);
            Assert.True(client.WaitForExit(30000), "client still running");
            var quit = h.Requests("/cancelAuth").Single();
            Assert.Equal(StringResource.QuitOnline, quit.Parameters["quit_type"]);
            Assert.Contains("2000", quit.Result);
        }

        [Fact]
        public void UpdateButtonStartsTheUpdaterWithThePortalUrlAndExits()
        {
            h.Portal.Data["client_version"] = "9.9.9.9";
            SaveAccount();
            Process client = Run();
            string window = Window("Win.Client");
            Click(window, 399, 500);
            WaitForRequest("/updateClient");
            Thread.Sleep(1000); // the update button is added on the UI thread after the answer
            Click(window, 419, 490);
            Assert.True(client.WaitForExit(30000), "client still running");
            string log = Path.Combine(folder, "UpgradePortalClient.log");
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!File.Exists(log) && DateTime.Now < end) Thread.Sleep(100);
            Assert.Contains((string)h.Portal.Data["update_url"], File.ReadAllText(log));
            Assert.Empty(h.Requests("/getAuth"));
        }

        public void Dispose()
        {
            foreach (Process p in children)
            {
                try { if (!p.HasExited) p.Kill(); } catch (InvalidOperationException) { }
                p.Dispose();
            }
            h.Dispose();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
