// Stand-in for System.Management (WMI): answers Win32_PnPEntity / Win32_USBControllerDevice from the USB device tree
// (/sys/bus/usb/devices or $WIN_CLIENT_USB_DEVICES) and Win32_NetworkAdapter from /sys/class/net.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// WMI 查询, 只认 Win32_PnPEntity、Win32_USBControllerDevice、Win32_NetworkAdapter 三个类.
    /// </summary>
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString.ToLowerInvariant();
        }

        public ManagementObjectCollection Get()
        {
            if (query.Contains("win32_pnpentity") || query.Contains("win32_usbcontrollerdevice"))
            {
                return new ManagementObjectCollection(UsbDevices(query.Contains("win32_pnpentity")));
            }
            if (query.Contains("win32_networkadapter"))
            {
                return new ManagementObjectCollection(NetworkAdapters());
            }
            throw new NotSupportedException(string.Format("WMI 查询不受支持: {0}", query));
        }

        private static string Read(string dir, string file, string fallback)
        {
            string path = Path.Combine(dir, file);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : fallback;
        }

        /// <summary>
        /// USB 设备文件夹 (含 idVendor, 如 1-1、1-1.2、usb1) 转为 PnP 实体或 USB 控制器关联.
        /// </summary>
        private static List<ManagementObject> UsbDevices(bool entities)
        {
            List<ManagementObject> list = new List<ManagementObject>();
            string root = Environment.GetEnvironmentVariable("WIN_CLIENT_USB_DEVICES");
            if (string.IsNullOrEmpty(root))
            {
                root = "/sys/bus/usb/devices";
            }
            if (!Directory.Exists(root))
            {
                return list;
            }
            string host = Environment.MachineName.ToUpperInvariant();
            List<string> dirs = new List<string>(Directory.GetDirectories(root));
            dirs.Sort(StringComparer.Ordinal);
            foreach (string dir in dirs)
            {
                string folder = Path.GetFileName(dir);
                string vid = Read(dir, "idVendor", null);
                if (vid == null || folder.Contains(":"))
                {
                    continue;
                }
                vid = vid.ToUpperInvariant();
                string pid = Read(dir, "idProduct", "0000").ToUpperInvariant();
                int cut = Math.Max(folder.LastIndexOf('.'), folder.LastIndexOf('-'));
                string port = cut < 0 ? "0" : folder.Substring(cut + 1);
                string deviceId = folder.StartsWith("usb")
                    ? string.Format(@"USB\ROOT_HUB{0}\4&{1:X8}&0&0", Read(dir, "version", "2").Trim().StartsWith("3") ? "30" : "20", Hash(folder))
                    : string.Format(@"USB\VID_{0}&PID_{1}\5&{2:X8}&0&{3}", vid, pid, Hash(cut < 0 ? folder : folder.Substring(0, cut)), port);
                string path = string.Format("Win32_PnPEntity.DeviceID=\"{0}\"", deviceId.Replace(@"\", @"\\"));
                ManagementObject mo = new ManagementObject("Win32_PnPEntity", path);
                if (!entities)
                {
                    mo = new ManagementObject("Win32_USBControllerDevice", string.Format("Win32_USBControllerDevice.Dependent=\"{0}\"", deviceId));
                    string bus = folder.StartsWith("usb") ? folder.Substring(3) : folder.Split('-')[0];
                    mo.Properties["Antecedent"] = string.Format(@"\\{0}\root\cimv2:Win32_USBController.DeviceID=""PCI\\VEN_8086&DEV_A36D\\3&{1:X8}&0&{2}""", host, Hash(bus), bus);
                    mo.Properties["Dependent"] = string.Format(@"\\{0}\root\cimv2:{1}", host, path);
                    list.Add(mo);
                    continue;
                }
                string product = Read(dir, "product", "USB Device");
                string cls = Read(dir, "bDeviceClass", "00"), sub = Read(dir, "bDeviceSubClass", "00");
                if (cls == "00" || cls == "ef")
                {
                    string first = Path.Combine(root, folder + ":1.0");
                    cls = Read(first, "bInterfaceClass", "00");
                    sub = Read(first, "bInterfaceSubClass", "00");
                }
                string service = "WINUSB";
                string guid = "{36fc9e60-c465-11cf-8056-444553540000}";
                switch (Read(dir, "bNumInterfaces", "1").Trim() != "1" ? "composite" : cls)
                {
                    case "composite": service = "usbccgp"; break;
                    case "09": service = "USBHUB3"; break;
                    case "08": service = "USBSTOR"; break;
                    case "03": service = "HidUsb"; guid = "{745a17a0-74d3-11d0-b6fe-00a0c90f57da}"; break;
                    case "0e": service = "usbvideo"; guid = "{6bdd1fc6-810f-11d0-bec7-08002be2092f}"; break;
                    case "01": service = "usbaudio"; guid = "{4d36e96c-e325-11ce-bfc1-08002be10318}"; break;
                    case "e0": service = "BTHUSB"; guid = "{e0cbf06c-cd8b-4647-bb8a-263b43f0f974}"; break;
                }
                string hw = string.Format(@"USB\VID_{0}&PID_{1}", vid, pid);
                string cc = string.Format(@"USB\Class_{0}", cls.ToUpperInvariant());
                string[] names = { "Name", "Caption", "Description", "Manufacturer", "DeviceID", "PNPDeviceID", "Service", "Status", "ClassGuid",
                    "CreationClassName", "SystemCreationClassName", "SystemName" };
                string[] values = { product, product, product, Read(dir, "manufacturer", "(Standard USB Device)"), deviceId, deviceId, service, "OK", guid,
                    "Win32_PnPEntity", "Win32_ComputerSystem", host };
                for (int i = 0; i < names.Length; i++)
                {
                    mo.Properties[names[i]] = values[i];
                }
                mo.Properties["HardwareID"] = new string[] { string.Format("{0}&REV_{1}", hw, Read(dir, "bcdDevice", "0000").ToUpperInvariant()), hw };
                mo.Properties["CompatibleID"] = new string[] { cc + "&SubClass_" + sub.ToUpperInvariant(), cc };
                mo.Properties["ConfigManagerErrorCode"] = 0u;
                mo.Properties["ConfigManagerUserConfig"] = false;
                mo.Properties["ErrorDescription"] = null;
                list.Add(mo);
            }
            return list;
        }

        /// <summary>
        /// 稳定的 32 位哈希 (FNV-1a), 用作实例号中间段.
        /// </summary>
        private static uint Hash(string text)
        {
            uint h = 2166136261;
            foreach (char c in text)
            {
                h = (h ^ c) * 16777619;
            }
            return h;
        }

        /// <summary>
        /// 以太网类接口 (/sys/class/net/*/type 为 1) 当作 AdapterTypeID=0 的网卡.
        /// </summary>
        private static List<ManagementObject> NetworkAdapters()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (!Directory.Exists("/sys/class/net"))
            {
                return list;
            }
            foreach (string dir in Directory.GetDirectories("/sys/class/net"))
            {
                if (Read(dir, "type", "") != "1")
                {
                    continue;
                }
                string name = Path.GetFileName(dir);
                string index = Read(dir, "ifindex", "0");
                ManagementObject mo = new ManagementObject("Win32_NetworkAdapter", string.Format("Win32_NetworkAdapter.DeviceID=\"{0}\"", index));
                mo.Properties["Name"] = name;
                mo.Properties["NetConnectionID"] = name;
                mo.Properties["DeviceID"] = index;
                mo.Properties["MACAddress"] = Read(dir, "address", "").ToUpperInvariant();
                mo.Properties["AdapterTypeID"] = (ushort)0;
                mo.Properties["NetEnabled"] = Read(dir, "operstate", "") == "up";
                list.Add(mo);
            }
            return list;
        }
    }

    /// <summary>
    /// 查询结果集合.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable<ManagementObject>
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> list)
        {
            items = list;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator<ManagementObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>
    /// WMI 对象路径.
    /// </summary>
    public class ManagementPath
    {
        public string RelativePath { get; internal set; }
    }

    /// <summary>
    /// 一个 WMI 对象: 属性 (名称不区分大小写) 与方法.
    /// </summary>
    public class ManagementObject
    {
        private readonly string className;

        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string wmiClass, string relativePath)
        {
            className = wmiClass;
            Path = new ManagementPath { RelativePath = relativePath };
        }

        public ManagementPath Path { get; private set; }

        public object this[string propertyName]
        {
            get
            {
                object value;
                Properties.TryGetValue(propertyName, out value);
                return value;
            }
        }

        /// <summary>
        /// 网卡的 Enable/Disable: ip link set 接口 up/down, 失败时抛出异常.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            if (className != "Win32_NetworkAdapter" || (methodName != "Enable" && methodName != "Disable"))
            {
                throw new NotSupportedException(string.Format("{0}.{1} 不受支持", className, methodName));
            }
            ProcessStartInfo info = new ProcessStartInfo("ip", string.Format("link set {0} {1}", this["Name"], methodName == "Enable" ? "up" : "down"));
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("ip link set {0} 失败: {1}", this["Name"], process.ExitCode));
                }
            }
            return 0u;
        }
    }
}
