using System;

namespace Win.Client.Model
{
    /// <summary>
    /// 即插即用设备（Win32_PnPEntity）
    /// </summary>
    [Serializable]
    public class PnPEntity
    {
        public string VendorId { get; set; }
        public string ProductId { get; set; }
        public string Caption { get; set; }
        public string ClassGuid { get; set; }
        public string[] CompatibleID { get; set; }
        public uint ConfigManagerErrorCode { get; set; }
        public bool ConfigManagerUserConfig { get; set; }
        public string CreationClassName { get; set; }
        public string Description { get; set; }
        public string DeviceID { get; set; }
        public string ErrorDescription { get; set; }
        public string[] HardwareID { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
        public string PNPDeviceID { get; set; }
        public string Service { get; set; }
        public string Status { get; set; }
        public string SystemCreationClassName { get; set; }
        public string SystemName { get; set; }
        public string PNPType { get; set; }
    }

    /// <summary>
    /// 本地记录的USB设备，IsSave表示已上报
    /// </summary>
    [Serializable]
    public class PnpPortalPorxyUsb
    {
        public PnPEntity PnPEntity { get; set; }
        public bool IsSave { get; set; }
    }

    /// <summary>
    /// USB控制器设备（Win32_USBControllerDevice）
    /// </summary>
    public class USBControllerDevice
    {
        public string Antecedent { get; set; }
        public string Dependent { get; set; }
        public string VendorId { get; set; }
        public string ProductId { get; set; }
        public string DeviceID { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// 虚拟网络服务处理状态
    /// </summary>
    public enum WiFiControllerStatus
    {
        NoNetWorkStatus,
        NetWorkSuccessStatus,
        NetWorkStopStatus
    }
}
