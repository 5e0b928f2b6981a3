/*
 * Lists USB plug-and-play devices through WMI. It reads Win32_PnPEntity and
 * Win32_USBControllerDevice separately and keeps only entries whose device id matches the same
 * VID/PID pattern. It then joins the two lists on DeviceID, so a result is a PnP entity that some
 * USB controller association points to. No state is cached, so every call runs fresh WMI queries.
 */
using Win.Client.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Management;

namespace Win.Client.Common.Utilities
{
    public class USBHelper
    {
        /// <summary>
        /// Each read re-runs both WMI queries and the join, so callers wanting a stable snapshot
        /// should read it once.
        /// </summary>
        public static IList<PnPEntity> AllUsbDevices
        {
            get
            {
                return GetNowUsbPnPEntities();
            }
        }
        public static IList<PnPEntity> GetNowUsbPnPEntities()
        {
            var pnPEntities = GetPnPEntities();
            var usbControllerDevices = GetUsbControllerDevices();
            // Cross join filtered on equal DeviceID, which is an inner join: results follow
            // controller-list order, and an entity appears once per matching controller record.
            var result = usbControllerDevices.SelectMany(usbControllerDevice => pnPEntities, (usbControllerDevice, pnPEntity) => new { usbControllerDevice, pnPEntity }).Where(e => e.usbControllerDevice.DeviceID == e.pnPEntity.DeviceID).Select(e => e.pnPEntity).ToList();
            return result;
        }

        /// <summary>
        /// 获取所有USB PnP设备.
        /// </summary>
        /// <returns></returns>
        public static IList<PnPEntity> GetPnPEntities()
        {
            IList<PnPEntity> pnPEntities = new List<PnPEntity>();
            //查询类Win32_PnPEntity代表即插即用设备
            //以设备Id:USB//VID_04D9&PID_0094//8&27753680&0&1 为例
            var searcher = new ManagementObjectSearcher(@"select * from Win32_PnPEntity");
            var results = searcher.Get();
            var managementObjects = results.Cast<ManagementObject>();
            foreach (ManagementObject mo in managementObjects)
            {
                // The relative path has the form class=value, so the text after the first '=' is
                // the quoted device instance id.
                var pnpDeviceIdCurrent = mo.Path.RelativePath;
                var deviceIdCurrent = pnpDeviceIdCurrent.Split('=')[1];
                // Entries whose id lacks the VID_…&PID_…\…\d&…&d&digits shape are skipped, which
                // drops non-USB-style ids.
                var match = Regex.Match(deviceIdCurrent, @"VID_(?<VendorId>.*?)&PID_(?<ProductId>.*?)\\(?<MIUId>.*?)\\(?<Num1>\d)&(?<DeviceId>.*?)&(?<Num2>\d)&(?<Num3>\d+)");
                if (!match.Success)
                {
                    continue;
                }
                // The match always begins at "VID_", so for "VID_04D9&PID_0094…" Substring(4,4)
                // gives "04D9" and Substring(13,4) gives "0094"; these offsets assume a
                // four-character vendor id.
                var pnPEntity = new PnPEntity
                {
                    VendorId = match.Value.Substring(4, 4),
                    ProductId = match.Value.Substring(13, 4),
                    Caption = (string)mo["Caption"],
                    ClassGuid = (string)mo["ClassGuid"],
                    CompatibleID = (string[])mo["CompatibleID"],
                    ConfigManagerErrorCode = (uint)mo["ConfigManagerErrorCode"],
                    ConfigManagerUserConfig = (bool)mo["ConfigManagerUserConfig"],
                    CreationClassName = (string)mo["CreationClassName"],
                    Description = (string)mo["Description"],
                    DeviceID = (string)mo["DeviceID"],
                    ErrorDescription = (string)mo["ErrorDescription"],
                    HardwareID = mo["HardwareID"] as string[],
                    Manufacturer = (string)mo["Manufacturer"],
                    Name = (string)mo["Name"],
                    PNPDeviceID = (string)mo["PNPDeviceID"],
                    Service = (string)mo["Service"],
                    Status = (string)mo["Status"],
                    SystemCreationClassName = (string)mo["SystemCreationClassName"],
                    SystemName = (string)mo["SystemName"],
                    PNPType = ((string)mo["PNPDeviceID"]).Split('\\')[0]
                };
                pnPEntities.Add(pnPEntity);
            }

            return pnPEntities;
        }
        /// <summary>
        /// 获取Usb控制器设备.
        /// </summary>
        /// <returns></returns>
        public static IList<USBControllerDevice> GetUsbControllerDevices()
        {
            var usbControllerDevices = new List<USBControllerDevice>();
            var searcher = new ManagementObjectSearcher(@"SELECT * FROM Win32_USBControllerDevice");
            var results = searcher.Get();
            var managementObjects = results.Cast<ManagementObject>();
            foreach (ManagementObject mo in managementObjects)
            {
                // Dependent is a WMI reference path to the attached device; records without it are
                // ignored.
                var dependentCurrent = mo["Dependent"] as string;
                if (dependentCurrent == null)
                {
                    continue;
                }
                var deviceIdCurrent = dependentCurrent.Split('=')[1];
                var match = Regex.Match(deviceIdCurrent, @"VID_(?<VendorId>.*?)&PID_(?<ProductId>.*?)\\(?<MIUId>.*?)\\(?<Num1>\d)&(?<DeviceId>.*?)&(?<Num2>\d)&(?<Num3>\d+)");
                if (!match.Success)
                {
                    continue;
                }
                var usbControllerDevice = new USBControllerDevice
                {
                    Antecedent = (string)mo["Antecedent"],
                    Dependent = (string)mo["Dependent"],
                    VendorId = match.Value.Substring(4, 4),
                    ProductId = match.Value.Substring(13, 4),
                    DeviceID = ((string)mo["Dependent"]).Split('=')[1].Replace("\"", "").Replace("\\\\", "\\"),
                    Type = ((string)mo["Dependent"]).Split('=')[1].Replace("\"", "").Replace("\\\\", "\\").Split('\\')[0]
                };
                usbControllerDevices.Add(usbControllerDevice);
            }

            return usbControllerDevices;
        }
    }
}
