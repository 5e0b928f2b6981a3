namespace Win.Client.Model.RequestModel
{
    /// <summary>
    /// 获取二维码 /getQRUuid
    /// </summary>
    public class QrGetUuidReq
    {
        public string user_ip { get; set; }
        public string bas_name { get; set; }
        public string client_type { get; set; }
        public string client_version { get; set; }
        public string device_name { get; set; }
    }

    /// <summary>
    /// 查询二维码状态 /getQRUuidStatus、作废 /setQrUuidLost
    /// </summary>
    public class QrUuidStatusReq
    {
        public string uuid { get; set; }
    }
}
