using System;
using System.Collections.Generic;

namespace Win.Client.Model
{
    /// <summary>
    /// 认证请求 /getAuth
    /// </summary>
    public class PortalAuthReq
    {
        public string client_type { get; set; }
        public string device_name { get; set; }
        public string bas_name { get; set; }
        public string client_version { get; set; }
        public string user_name { get; set; }
        public string password { get; set; }
        public string user_ip { get; set; }
    }

    /// <summary>
    /// 认证应答
    /// </summary>
    public class PortalAuthRes : BaseRes
    {
        public string res_code { get; set; }
        public string msg { get; set; }
        public string session_id { get; set; }
    }

    /// <summary>
    /// 下线请求 /cancelAuth
    /// </summary>
    public class PortalQuitReq
    {
        public string session_id { get; set; }
        public string user_ip { get; set; }
        public string quit_type { get; set; }
    }

    /// <summary>
    /// 下线应答
    /// </summary>
    public class PortalQuitRes : BaseRes
    {
        public string res_code { get; set; }
        public string res_msg { get; set; }
    }

    /// <summary>
    /// 客户端升级请求 /updateClient
    /// </summary>
    public class PortalClientUpdateReq
    {
        public string curr_var { get; set; }
        public string os_type { get; set; }
        public string user_name { get; set; }
    }

    /// <summary>
    /// 客户端升级应答
    /// </summary>
    public class PortalClientUpdateRes : BaseRes
    {
        public string is_update { get; set; }
        public string update_url { get; set; }
    }

    /// <summary>
    /// 上报代理设备 /updateUserProxy
    /// </summary>
    public class PortalUserPorxyReq
    {
        public string user_account { get; set; }
        public string device_name { get; set; }
        public string device_type { get; set; }
        public string device_desc { get; set; }
        public string creator { get; set; }
        public string op_type { get; set; }
    }

    /// <summary>
    /// 防代理策略 /checkProxy
    /// </summary>
    [Serializable]
    public class PortalAntiPorxyRes : BaseRes
    {
        /// <summary>
        /// 是否提示并强制下线
        /// </summary>
        public string is_notic { get; set; }

        /// <summary>
        /// 提示后延时检测（秒）
        /// </summary>
        public string dur_time { get; set; }

        public Nat_Info nat_info { get; set; }
        public Usb_Info usb_info { get; set; }
        public Wifi_Info wifi_info { get; set; }
    }

    /// <summary>
    /// 内外网代理（NAT）策略
    /// </summary>
    [Serializable]
    public class Nat_Info
    {
        public string is_nat { get; set; }
    }

    /// <summary>
    /// USB网卡策略
    /// </summary>
    [Serializable]
    public class Usb_Info
    {
        public string is_usb { get; set; }
        public List<string> key_list { get; set; }
    }

    /// <summary>
    /// 无线网卡策略
    /// </summary>
    [Serializable]
    public class Wifi_Info
    {
        public string is_wifi { get; set; }
        public List<string> key_list { get; set; }
    }

    /// <summary>
    /// 动态密码应答 /smsPlatform
    /// </summary>
    public class DynamicPwdRes : BaseRes
    {
        public string res_code { get; set; }
        public string msg { get; set; }
        public string auth_code { get; set; }
    }

    /// <summary>
    /// 门户返回码
    /// </summary>
    public class Up
    {
        /// <summary>
        /// 认证成功
        /// </summary>
        public const string Success = "1";
    }

    /// <summary>
    /// 二维码状态
    /// </summary>
    public class QRStatus
    {
        public const string WAITING = "等待扫描";
        public const string SCANNED = "正在登记";
        public const string CONFIRMED = "已经连接";
        public const string CANCELED = "没有登记";
        public const string EXPIRED = "二维码过期";
        public const string REFUSED = "QR_STATUS_FAILED_2";
    }

    /// <summary>
    /// 二维码登录提示
    /// </summary>
    public class StaticVariable
    {
        public const string qrErrorTip = "网络异常，请重新生成二维码";
        public const string qrConfirmedTip = "扫码成功，正在登录";
        public const string qrScannedTip = "已扫描，请在手机上确认";
        public const string qrCanceledTip = "已取消，请重新扫描";
        public const string qrExpiredTip = "二维码已过期，请重新生成";
        public const string qrRefusedTip = "已拒绝登录，请重新生成";

        /// <summary>
        /// 收到二维码后恢复可用的按钮（普通登录选项卡）
        /// </summary>
        public const string winQrRestBtn = "nomalTabButton";
    }
}
