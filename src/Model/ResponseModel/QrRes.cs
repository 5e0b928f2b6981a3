namespace Win.Client.Model.ResponseModel
{
    /// <summary>
    /// 在线检测应答 /onlineUserInfo.do，"0"表示在线
    /// </summary>
    public class CheckOnLineRes : BaseRes
    {
        public string res_code { get; set; }
        public string msg { get; set; }
    }

    /// <summary>
    /// 二维码应答
    /// </summary>
    public class UuidRes : BaseRes
    {
        public string uuid { get; set; }
    }

    /// <summary>
    /// 二维码状态应答
    /// </summary>
    public class UuidStatusRes : BaseRes
    {
        public string status { get; set; }
        public string session_id { get; set; }
        public string user_name { get; set; }
    }
}
