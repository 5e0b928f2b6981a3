using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using RestSharp;
using Win.Client.Common;
using Win.Client.Common.Business;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Xunit;

namespace Win.Client.Tests
{
    public class LibraryTests
    {
        static T Answer<T>(Action<Action<T>> call)
        {
            T result = default(T);
            var done = new ManualResetEvent(false);
            call(r => { result = r; done.Set(); });
            Assert.True(done.WaitOne(10000), "no answer");
            return result;
        }

        [Fact]
        public void HeartbeatSendsItsLineOnEachConnectionAndReconnects()
        {
            Harness.InDomain(Heartbeat);
        }

        static void Heartbeat()
        {
            string json = "{\"user_name\":\"张三\",\"session_id\":\"s1\"}";
            var server = new TcpListener(IPAddress.Loopback, 5555);
            server.Start();
            var heartbeat = new TCPHeartbeat(json);
            try
            {
                heartbeat.StartConnection();
                for (int i = 0; i < 2; i++)
                {
                    IAsyncResult accept = server.BeginAcceptTcpClient(null, null);
                    Assert.True(accept.AsyncWaitHandle.WaitOne(15000), "no connection " + i);
                    using (TcpClient connection = server.EndAcceptTcpClient(accept))
                    {
                        connection.ReceiveTimeout = 10000;
                        Assert.Equal(json, new StreamReader(connection.GetStream(), Encoding.UTF8).ReadLine());
                    }
                }
            }
            finally
            {
                heartbeat.StopConnection();
                server.Stop();
            }
        }

        [Fact]
        public void HeartbeatRestartedWhileWaitingToReconnectConnectsOnce()
        {
            Harness.InDomain(HeartbeatRestart);
        }

        static void HeartbeatRestart()
        {
            var server = new TcpListener(IPAddress.Loopback, 5555);
            var heartbeat = new TCPHeartbeat("{}");
            try
            {
                heartbeat.StartConnection();
                Thread.Sleep(1000); // refused: waiting 5 s to reconnect
                heartbeat.StopConnection();
                heartbeat.StartConnection();
                Thread.Sleep(1000);
                server.Start();
                var connections = new List<TcpClient>();
                for (DateTime end = DateTime.Now.AddSeconds(8); DateTime.Now < end; Thread.Sleep(100))
                {
                    if (server.Pending()) connections.Add(server.AcceptTcpClient());
                }
                Assert.Single(connections);
                connections.ForEach(c => c.Close());
            }
            finally
            {
                heartbeat.StopConnection();
                server.Stop();
            }
        }

        [Fact]
        public void ReceivedTextKeepsCharactersSplitAcrossReads()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var received = new StringBuilder();
            var client = new Win.Framework.Socket.AsyncTcpClient { ServerIp = "127.0.0.1", ServerPort = ((IPEndPoint)server.LocalEndpoint).Port, Encoding = Encoding.UTF8, ReConnectionTime = 5000 };
            client.OnRecevice += text => { lock (received) received.Append(text); };
            try
            {
                client.StartConnection();
                using (TcpClient connection = server.AcceptTcpClient())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes("张三");
                    connection.GetStream().Write(bytes, 0, 2);
                    Thread.Sleep(500);
                    connection.GetStream().Write(bytes, 2, bytes.Length - 2);
                    Thread.Sleep(500);
                }
                lock (received) Assert.Equal("张三", received.ToString());
            }
            finally
            {
                client.StopConnection();
                server.Stop();
            }
        }

        [Fact]
        public void RawQueriesAnswerForTheUserAndTheSession()
        {
            using (var h = new Harness())
            {
                var auth = Answer<PortalAuthRes>(cb => PortalHelper.GetAuth(new PortalAuthReq { user_name = "zhangsan", password = "123456" }, cb));
                IRestResponse time = Answer<IRestResponse>(cb => PortalHelper.GetWifiTimeRes("13800138000", cb));
                Assert.Equal("zhangsan", (string)JObject.Parse(time.Content)["user_name"]);
                IRestResponse heart = Answer<IRestResponse>(cb => PortalHelper.GetUserHeartRes(auth.session_id, cb));
                Assert.Equal("1", (string)JObject.Parse(heart.Content)["res_code"]);
                Assert.Equal("13800138000", h.Requests("/queryMyWifiTime").Single().Parameters["userId"]);
                Assert.Equal(auth.session_id, h.Requests("/updateUserOnlineStatus").Single().Parameters["param"]);

                heart = Answer<IRestResponse>(cb => PortalHelper.GetUserHeartRes("no-such-session", cb));
                Assert.Equal("会话不存在或已下线", (string)JObject.Parse(heart.Content)["msg"]);
            }
        }

        [Fact]
        public void UnreadableStoredFilesAreReleasedAndAnEmptyDeviceStoreIsLeftAlone()
        {
            using (new Harness())
            {
                foreach (var name in new[] { "Config", "Usb", "PolealAntiPorxy.bat" })
                    File.WriteAllText(name, "not a serialized object");
                Assert.ThrowsAny<Exception>(() => DataHelper.GetUser());
                Assert.ThrowsAny<Exception>(() => DataHelper.GetAllUSB());
                Assert.Null(DataHelper.GetPortalAntiPorxy());
                DataHelper.SaveUser(new User { Name = "zhangsan" });
                DataHelper.SaveAllUSB(new List<PnpPortalPorxyUsb>());
                DataHelper.SavePortalAntiPorxy(new PortalAntiPorxyRes { dur_time = "7" });
                Assert.Equal("zhangsan", DataHelper.GetUser().Name);
                Assert.Empty(DataHelper.GetAllUSB());
                Assert.Equal("7", DataHelper.GetPortalAntiPorxy().dur_time);

                File.WriteAllText("Usb", "");
                DataHelper.SaveAllUSB(new PnpPortalPorxyUsb { PnPEntity = new PnPEntity { DeviceID = "USB\\VID_0BDA&PID_8179" } });
                Assert.Null(DataHelper.GetAllUSB());
            }
        }

        [Fact]
        public void Md5AndGb2312Base64()
        {
            string text = "张三的密码abc";
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MD5Helper.MD5("abc"));
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            Assert.Equal(md5, MD5Helper.GetMD5(text));
            string encoded = MD5Helper.EncodeBase64(text);
            Assert.Equal(Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(text)), encoded);
            Assert.Equal(text, MD5Helper.DecodeBase64(encoded));
        }

        [Fact]
        public void AdapterStateAndHostedNetworkRestartThroughTheServiceManager()
        {
            string adapter = Directory.GetDirectories("/sys/class/net").Select(Path.GetFileName).First(n => n != "lo");
            Assert.True(new WIFIPreventingAgent().NetWorkState(adapter));
            Assert.False(new WIFIPreventingAgent().NetWorkState("no-such-adapter"));

            string dir = Path.Combine(Path.GetTempPath(), "wcs-" + Guid.NewGuid().ToString("N"));
            string script = Path.Combine(dir, "init.d", "Netman");
            Directory.CreateDirectory(Path.GetDirectoryName(script));
            File.WriteAllText(script, "#!/bin/sh\nd=$(dirname \"$0\")/..\necho $1 >> $d/log\ncase $1 in\n"
                + "start) touch $d/on;;\nstop) rm -f $d/on;;\nstatus) test -f $d/on;;\nesac\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            File.WriteAllText(Path.Combine(dir, "on"), "");
            string old = Environment.GetEnvironmentVariable("WIN_CLIENT_INIT_D");
            Environment.SetEnvironmentVariable("WIN_CLIENT_INIT_D", Path.GetDirectoryName(script));
            try
            {
                Assert.Equal("Netman", WIFIPreventingAgent.NATDetectionAgent().ServiceName);
                Assert.Equal(WiFiControllerStatus.NetWorkSuccessStatus, WIFIPreventingAgent.DisconnectVirtualNetWork());
                Assert.Equal(new[] { "stop", "start" }, File.ReadAllLines(Path.Combine(dir, "log")).Where(l => l != "status"));
                Assert.True(File.Exists(Path.Combine(dir, "on")));
                File.Delete(Path.Combine(dir, "on"));
                Assert.Null(WIFIPreventingAgent.NATDetectionAgent());
                File.Delete(script);
                Assert.Equal(WiFiControllerStatus.NoNetWorkStatus, WIFIPreventingAgent.DisconnectVirtualNetWork());
            }
            finally
            {
                Environment.SetEnvironmentVariable("WIN_CLIENT_INIT_D", old);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WifiCheckIgnoresWiredAdaptersAndKeepsTheUserOnline()
        {
            // keys matching every adapter here: none of them is wireless
            var keys = NetworkInterface.GetAllNetworkInterfaces().Select(a => a.Description).Concat(new[] { "Wireless", "WLAN" }).ToList();
            Assert.Null(WIFIPreventingAgent.DetectionAgent(keys));
            using (var h = new Harness().Start())
            {
                DataHelper.SavePortalAntiPorxy(new PortalAntiPorxyRes { is_notic = "1", dur_time = "10", wifi_info = new Wifi_Info { is_wifi = "1", key_list = keys } });
                GlobalStart.IsOnLine = true;
                GlobalStart.UserName = "zhangsan";
                typeof(WifiBuss).GetMethod("DetectionPortalPorxy", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GlobalStart.WifiBuss, null);
                Thread.Sleep(1000);
                Assert.Empty(h.Requests("/updateUserProxy"));
                Assert.Equal(1, Harness.Ui(() => Application.OpenForms.Count));
                Assert.True(GlobalStart.IsOnLine);
            }
        }
    }
}
