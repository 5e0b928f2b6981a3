using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Win.Client.Common;
using Win.Client.Common.Controls;
using Win.Client.Common.Utilities;
using Win.Client.Resources;
using Xunit;

namespace Win.Client.Tests
{
    /// <summary>Anti-proxy policy, USB and NAT sharing monitors, started by the login as the program does.</summary>
    public class MonitorTests
    {
        [Fact]
        public void LoginFetchesAndStoresTheAntiProxyPolicy()
        {
            Harness.InDomain(LoginFetchesAndStoresTheAntiProxyPolicyScenario);
        }

        static void LoginFetchesAndStoresTheAntiProxyPolicyScenario()
        {
            using (var h = new Harness().Start())
            {
                h.Portal.Data["policy"]["dur_time"] = "7";
                h.Login("zhangsan", "123456");
                h.WaitOnline();
                h.WaitForRequest("/checkProxy");
                Harness.WaitFor(() => DataHelper.GetPortalAntiPorxy() != null, "stored policy");
                var policy = DataHelper.GetPortalAntiPorxy();
                Assert.Equal("7", policy.dur_time);
                Assert.Equal(new[] { "WLAN", "Wireless", "Network" }, policy.usb_info.key_list);
            }
        }

        /// <summary>A made-up USB tree with one WLAN stick, read by the WMI stand-in.</summary>
        static string UsbTree()
        {
            string root = Path.Combine(Path.GetTempPath(), "usb-" + Guid.NewGuid().ToString("N"));
            string device = Path.Combine(root, "1-1");
            Directory.CreateDirectory(device);
            File.WriteAllText(Path.Combine(device, "idVendor"), "0bda\n");
            File.WriteAllText(Path.Combine(device, "idProduct"), "8179\n");
            File.WriteAllText(Path.Combine(device, "product"), "802.11n WLAN Adapter\n");
            File.WriteAllText(Path.Combine(device, "manufacturer"), "Realtek\n");
            return root;
        }

        static void Online(Harness h, string isUsb)
        {
            h.Portal.Data["policy"]["dur_time"] = "2";
            h.Portal.Data["policy"]["usb_info"]["is_usb"] = isUsb;
            Environment.SetEnvironmentVariable("WIN_CLIENT_USB_DEVICES", UsbTree());
            Harness.Period(GlobalStart.USBBuss, "tmrUsbMonitor", 1000);
            h.Login("zhangsan", "123456");
            h.WaitOnline();
            Harness.WaitFor(() => DataHelper.GetPortalAntiPorxy() != null, "stored policy");
        }

        [Fact]
        public void UsbStickMatchingThePolicyIsReportedWarnedAndForcedOffline()
        {
            Harness.InDomain(UsbForcedOffline);
        }

        static void UsbForcedOffline()
        {
            using (var h = new Harness().Start())
            {
                try
                {
                    Online(h, "4098");
                    h.WaitForRequest("/updateUserProxy", "802.11n WLAN Adapter");
                    Assert.Equal("4098", h.Requests("/updateUserProxy")[0].Parameters["op_type"]);
                    Harness.WaitFor(() => Harness.DialogShown, "countdown dialog");
                    // the countdown as the dialog opens, before its timer first ticks
                    Assert.Equal(string.Format(Resource.timetick, 2), Harness.Ui(() => { using (var box = new MessageBoxTimer(2)) return box.Controls["lbltext"].Text; }));
                    h.WaitForRequest("/cancelAuth", "quit_type=4098");
                    Harness.WaitFor(() => !GlobalStart.IsOnLine && h.Find("nameTextBox") != null, "login screen");
                    Assert.True(Harness.Ui(() => GlobalStart.SkinMain.Enabled), "the window is left disabled by the dialog");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WIN_CLIENT_USB_DEVICES", null);
                }
            }
        }

        [Fact]
        public void UsbPolicySwitchedOffOnlyReports()
        {
            Harness.InDomain(UsbReportOnly);
        }

        static void UsbReportOnly()
        {
            using (var h = new Harness().Start())
            {
                try
                {
                    Online(h, "0");
                    h.WaitForRequest("/updateUserProxy", "802.11n WLAN Adapter");
                    System.Threading.Thread.Sleep(3000);
                    Assert.False(Harness.DialogShown);
                    Assert.Empty(h.Requests("/cancelAuth"));
                    Assert.True(GlobalStart.IsOnLine);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WIN_CLIENT_USB_DEVICES", null);
                }
            }
        }

        [Fact]
        public void RunningNetmanServiceIsReportedWarnedAndForcedOffline()
        {
            Harness.InDomain(NatForcedOffline);
        }

        static void NatForcedOffline()
        {
            string initd = Path.Combine(Path.GetTempPath(), "initd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(initd);
            File.WriteAllText(Path.Combine(initd, "Netman"), "#!/bin/sh\n# Short-Description: Network Connections\nexit 0\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(initd, "Netman")).WaitForExit();
            using (var h = new Harness().Start())
            {
                try
                {
                    h.Portal.Data["policy"] = JObject.Parse("{is_notic:'', dur_time:'2', nat_info:{is_nat:''}}");
                    Environment.SetEnvironmentVariable("WIN_CLIENT_INIT_D", initd);
                    Harness.Period(GlobalStart.NatBuss, "IpcTimer", 1000);
                    h.Login("zhangsan", "123456");
                    h.WaitOnline();
                    h.WaitForRequest("/updateUserProxy", "device_name=Netman");
                    Harness.WaitFor(() => Harness.DialogShown, "countdown dialog");
                    h.WaitForRequest("/cancelAuth");
                    Assert.Equal("", h.Requests("/cancelAuth")[0].Parameters["quit_type"]);
                    Harness.WaitFor(() => !GlobalStart.IsOnLine, "offline");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WIN_CLIENT_INIT_D", null);
                }
            }
        }
    }
}
