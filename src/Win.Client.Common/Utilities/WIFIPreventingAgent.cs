/*
 * Finds and controls network adapters and the Windows "Netman" service. The WMI methods query
 * Win32_NetworkAdapter rows whose AdapterTypeID is 0, and can disable or enable a given adapter
 * object. DetectionAgent instead walks the .NET NetworkInterface list to find a wireless adapter
 * that is up and whose description matches a key. The three service methods each find Netman by
 * scanning all services; two of them restart it, and NATDetectionAgent only reports it. ExecuteCmd
 * feeds a command to a hidden cmd.exe, and DisconnectVNetWork uses it to stop the hosted network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Diagnostics;
using System.ServiceProcess;
using Win.Framework.Socket;
using Win.Client.Model;
using System.Net.NetworkInformation;
using Win.Client.Common.Utilities;

namespace Win.Client.Common.Utilities
{
    /// <summary>
    /// WIFI连接防护副本
    /// </summary>
    public class WIFIPreventingAgent
    {
        /// <summary>
        /// 获取网卡
        /// </summary>
        public void NetWorkList()
        {
            // The WQL filter limits results to adapters whose AdapterTypeID equals 0; adapters
            // with any other type id are never seen here or in NetWorkState.
            String Command = "Select * from Win32_NetworkAdapter where AdapterTypeID =0";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(Command);
            ManagementObjectCollection NetWorkAdapter = searcher.Get();
            List<string> adapterNames = new List<string>();
            foreach (ManagementObject network in NetWorkAdapter)
            {
                adapterNames.Add(network["name"].ToString());
            }
        }

        /// <summary>
        /// A true result only means InvokeMethod("Disable") returned without throwing; its return
        /// value is not inspected. Any exception becomes false.
        /// </summary>
        public Boolean DisableNetWork(ManagementObject network)

        {
            try
            {
                network.InvokeMethod("Disable", null);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors DisableNetWork: true when the WMI "Enable" call returns, false when it throws.
        /// </summary>
        public Boolean EnableNetWork(ManagementObject network)
        {
            try
            {
                network.InvokeMethod("Enable", null);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reports whether an adapter with exactly this name exists among the type-0 adapters. The
        /// string == comparison is case-sensitive. It returns true on the first match and does not
        /// look at the adapter's connection status.
        /// </summary>
        public Boolean NetWorkState(String netWorkName)
        {
            String Command = "Select * from Win32_NetworkAdapter where AdapterTypeID =0";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(Command);
            ManagementObjectCollection NetWorkAdapter = searcher.Get();
            foreach (ManagementObject network in NetWorkAdapter)
            {
                if (network["name"].ToString() == netWorkName)
                {
                    return true;
                }
            }
            return false;
        }

        public static void GetAllWiFi()
        {

        }

        /// <summary>
        /// 检测使用的无线网卡
        /// </summary>
        /// <param name="keylist"></param>
        /// <returns></returns>
        public static NetworkInterface DetectionAgent(List<string> keylist)
        {
            //检测是否网络上连接，否则退出。
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                // Returns null at once when no network interface is available, so callers must
                // handle null.
                return null;
            }

            //获取当前系统中所有网络连接  
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            // Interfaces are checked in the order GetAllNetworkInterfaces returns them, so the
            // first matching adapter that is up wins.
            foreach (NetworkInterface adapter in adapters)
            {
                //网络描述
                String adapterName = adapter.Description;
                //判断是否符合条件的网卡
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Wireless80211)
                {
                    // Wired, loopback and other non-802.11 interfaces are skipped.
                    continue;
                }
                bool b=false;
                // Each key is tested as a case-sensitive substring of the description. A matching
                // key on an Up adapter returns it at once. Down, or any other status, falls
                // through to the next key and then the next adapter. For example, with keys
                // ["Realtek","Wireless"] and the description "Intel Wireless-AC" while Up, the
                // first key fails and the second returns the adapter. An empty keylist always
                // yields null.
                foreach (String key in keylist) {
                    //判断是否符合条件
                    b = adapterName.Contains(key);
                    //符合继续
                    if (!b)
                    {
                        continue;
                    }
                    switch (adapter.OperationalStatus)
                    {
                        case OperationalStatus.Down:                            
                            break;
                        case OperationalStatus.Up:
                            return adapter;
                    }
                }
               
               
            }

            //没有找到正在使用的无线网卡。
            return null;
        }

        /// <summary>
        /// 找到当前网卡物理地址
        /// </summary>
        /// <param name="adapter"></param>
        /// <returns></returns>
        public String GetPhysicalAddress(NetworkInterface adapter)
        {
            // Formats each address byte as two uppercase hex digits joined by dashes. For example,
            // bytes 0x0A, 0x1B, 0xC3 give "0A-1B-C3". An empty address gives an empty string.
            PhysicalAddress physicalAddress = adapter.GetPhysicalAddress();
            byte[] addressBytes = physicalAddress.GetAddressBytes();
            StringBuilder macAsString = new StringBuilder();
            for (int i = 0; i < addressBytes.Length; i++)
            {
                macAsString.Append(addressBytes[i].ToString("X2"));
                if (i != addressBytes.Length - 1)
                {
                    macAsString.Append("-");
                }
            }
            return macAsString.ToString();
        }
         

        /// <summary>
        /// 断开虚拟网,网路服务
        /// </summary>
        /// <returns>服务处理状态</returns>
        public static WiFiControllerStatus DisconnectVirtualNetWork()
        {
            // The name match is exact and case-sensitive. If more than one service matched, the
            // last one would be kept.
            ServiceController[] services = ServiceController.GetServices();
            ServiceController controller = new ServiceController();

            //xp,win7上使用 service HostedNetworkSvc,win8.1上service Netman, Microsoft Hosted Network Virtual Adapter   
            //win10上使用  Netman.            
            for (int i = 0; i < services.Length; i++)
            {
                if (services[i].ServiceName.Equals("Netman"))
                {
                    controller = services[i];
                }
            }
            // Only a running service is restarted. In any other state the method returns
            // NoNetWorkStatus without touching it.
            bool bExist = controller.Status == ServiceControllerStatus.Running;
            if (bExist)
            {
                try
                {
                    // Stop must reach Stopped before Start is called. WaitForStatus has no timeout
                    // here, so each wait blocks until the state is reached. An exception at any
                    // step returns NetWorkStopStatus, and the service may then be left stopped.
                    controller.Stop();
                    controller.WaitForStatus(ServiceControllerStatus.Stopped);
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running);
                }
                catch(Exception)
                {
                    return WiFiControllerStatus.NetWorkStopStatus;
                }
                return WiFiControllerStatus.NetWorkSuccessStatus;
            }
            return WiFiControllerStatus.NoNetWorkStatus;
        }

        /// <summary>
        /// 断开虚拟网，命令行窗口。
        /// </summary>
        /// <returns></returns>
        public static int DisconnectVNetWork()
        {
            // The command ends with CRLF, and WriteLine in ExecuteCmd adds another line break
            // after it.
            String cmd = "netsh wlan stop hostednetwork" + "\r\n";
            return ExecuteCmd(cmd);
        }

        /// <summary>
        /// 执行命令行的方法
        /// </summary>
        /// <param name="command"></param>
        public static int ExecuteCmd(String command)
        {
            // resultCode stays 1 once the command is written and becomes 0 only when writing to
            // standard input throws. It never reflects the exit code of the command run inside
            // cmd.exe.
            int resultCode = 1;
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            // Standard input is redirected so the command can be typed into the shell.
            // UseShellExecute must be false for redirection to be allowed.
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            try
            {
                p.StandardInput.WriteLine(command);
            }
            catch (Exception)
            {
                resultCode = 0;
                return resultCode;
            }
            // Sending "exit" makes cmd.exe terminate after the command, which lets WaitForExit
            // return.
            p.StandardInput.WriteLine("exit");

            p.WaitForExit();
            p.Close();
            return resultCode;
        }

        /// <summary>
        /// 开启虚拟网,网路服务
        /// </summary>
        /// <returns>服务运行中返回服务对象,否则返回null</returns>
        public static ServiceController NATDetectionAgent()
        {

            ServiceController[] services = ServiceController.GetServices();
            ServiceController controller = new ServiceController();
             
            //xp,win7上使用 service HostedNetworkSvc,win8.1上service Netman, Microsoft Hosted Network Virtual Adapter   
            //win10上使用  Netman.
           
            for (int i = 0; i < services.Length; i++)
            {
                if (services[i].ServiceName.Equals("Netman"))
                {
                    controller = services[i];
                }
            }

            // Returns the controller only while Netman is running, and null for any other status.
            bool bExist = controller.Status == ServiceControllerStatus.Running;
            if (bExist)
            {
                return controller;
            }
            //不存在服务返回 null
            return null;
        }

        /// <summary>
        /// 开启虚拟网,启动服务。
        /// </summary>
        /// <returns>服务处理状态</returns>
        public static WiFiControllerStatus NATStop()
        {
            // Follows the same steps as DisconnectVirtualNetWork: find Netman, restart it only if
            // it is running, and map the result to success, stop-failure or not-running.
            ServiceController[] services = ServiceController.GetServices();
            ServiceController controller = new ServiceController();

            //xp,win7上使用 service HostedNetworkSvc,win8.1上service Netman, Microsoft Hosted Network Virtual Adapter   
            //win10上使用  Netman.
            for (int i = 0; i < services.Length; i++)
            {
                if (services[i].ServiceName.Equals("Netman"))
                {
                    controller = services[i];
                }
            }
            bool bExist = controller.Status == ServiceControllerStatus.Running;
            if (bExist)
            {
                try
                {
                    controller.Stop();
                    controller.WaitForStatus(ServiceControllerStatus.Stopped);
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running);
                }
                catch (Exception)
                {
                    return WiFiControllerStatus.NetWorkStopStatus;
                }
                return WiFiControllerStatus.NetWorkSuccessStatus;
            }

            return WiFiControllerStatus.NoNetWorkStatus;
        }
    }
}
