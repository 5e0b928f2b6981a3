/*
 * Wraps each portal endpoint in a static method that forwards a request to the shared HttpClient
 * and hands the response to a callback instead of returning it. Typed request objects go straight
 * to the generic HttpGet or HttpPost. The string-based methods build their own query string,
 * ending in the fixed key parameter, and pass it together with the bare path. The QR login methods
 * share one request type and cover fetching a uuid, querying its status and marking it lost. No
 * state is kept between calls.
 */
#region using

using System;
using RestSharp;
using Win.Client.Model;
using Win.Framework.Http;

#endregion

namespace Win.Client.Common.Utilities
{
    /// <summary>
    /// 门户接口
    /// </summary>
    public class PortalHelper
    {
        /// <summary>
        /// 认证
        /// </summary>
        /// <param name="portalAuthReq"></param>
        /// <param name="action"></param>
        public static void GetAuth(PortalAuthReq portalAuthReq, Action<PortalAuthRes> action)
        {
            // The request object is handed over as is, so HttpClient decides how its fields are
            // sent, and the parsed result arrives only through action.
            HttpClient.HttpGet<PortalAuthReq, PortalAuthRes>("/getAuth", portalAuthReq, action);
        }

        /// <summary>
        /// 注销方法
        /// </summary>
        public static void GetQuit(PortalQuitReq portalQuitReq, Action<PortalQuitRes> action)
        {
            // Logging out targets the cancelAuth path but has the same request-and-callback shape
            // as GetAuth.
            HttpClient.HttpGet<PortalQuitReq, PortalQuitRes>("/cancelAuth", portalQuitReq, action);
        }

        /// <summary>
        /// 更新客服端
        /// </summary>
        public static void GetClientUpdate(PortalClientUpdateReq portalClientUpdateReq, Action<PortalClientUpdateRes> action)
        {
            HttpClient.HttpGet<PortalClientUpdateReq, PortalClientUpdateRes>("/updateClient", portalClientUpdateReq, action);
        }

        /// <summary>
        /// 修改代理
        /// </summary>
        public static void GetUserPorxy(PortalUserPorxyReq portalUserPorxyReq)
        {
            // This overload takes no callback, so the caller gets no response from the proxy
            // update.
            HttpClient.HttpGet("/updateUserProxy", portalUserPorxyReq);
        }

        /// <summary>
        /// 反向代理
        /// </summary>
        public static void GetAntiPorxy(Action<PortalAntiPorxyRes> action, string username)
        {
            // For example, username "u1" gives "/checkProxy?username=u1&key=PortalAPI". The value
            // is concatenated as given, and the bare path is passed alongside the full string.
            string antiPorxyUrl = "/checkProxy?username=" + username + "&key=PortalAPI";
            HttpClient.HttpGet<PortalAntiPorxyRes>("/checkProxy", antiPorxyUrl, action);
        }
        /// <summary>
        /// 查询套餐剩余时长
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="action"></param>
        public static void GetWifiTimeRes(string phone, Action<IRestResponse> action)
        {
            // The raw IRestResponse reaches the callback, so the caller parses the body itself.
            // The phone number is sent as the userId parameter.
            string url = "/queryMyWifiTime?userId=" + phone + "&key=PortalAPI";
            HttpClient.HttpGet("/queryMyWifiTime", url, action);
        }
        /// <summary>
        /// 上报在线心跳
        /// </summary>
        /// <param name="data"></param>
        /// <param name="action"></param>
        public static void GetUserHeartRes(string data, Action<IRestResponse> action)
        {
            string url = "/updateUserOnlineStatus?param=" + data + "&key=PortalAPI";
            // The data string is placed as given into the param value.
            HttpClient.HttpGet("/updateUserOnlineStatus", url, action);
            // The log line is written once HttpGet returns and marks when the heartbeat was
            // issued; "F" prints the full long date and time in the current culture.
            Console.WriteLine("心跳时间" + DateTime.Now.ToString("F"));
        }
        /// <summary>
        /// 获取动态密码（请求启动短信提醒）
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="action"></param>
        public static void GetDynamicPwdRes(string phone, Action<DynamicPwdRes> action)
        {
            // The phone number goes out as userId, and the reply is parsed into DynamicPwdRes.
            string url = "/smsPlatform?userId=" + phone + "&key=PortalAPI";
            HttpClient.HttpGet<DynamicPwdRes>("/smsPlatform", url, action);
        }
        /// <summary>
        /// 检验是否在线
        /// </summary>
        /// <param name="sessionid"></param>
        /// <param name="action"></param>
        public static void CheckOnLine(string sessionid, Action<Model.ResponseModel.CheckOnLineRes> action)
        {
            // The session id alone identifies the user whose online state is queried.
            string url = "/onlineUserInfo.do?sessionId=" + sessionid + "&key=PortalAPI";
            HttpClient.HttpGet<Model.ResponseModel.CheckOnLineRes>("/onlineUserInfo.do", url, action);
        }

        public static void GetUUidCode(Model.RequestModel.QrGetUuidReq qrGetUuidReq, Action<Model.ResponseModel.UuidRes> action)
        {
            // Unlike the GET methods, the request object is posted as the body, and the issued
            // uuid comes back through action.
            HttpClient.HttpPost<Model.ResponseModel.UuidRes>("/getQRUuid", qrGetUuidReq, action);
        }

        public static void GetQueryStatus(Action<Model.ResponseModel.UuidStatusRes> action, Model.RequestModel.QrUuidStatusReq qrUuid)
        {
            // Posts the uuid status request so the caller can read the current QR state from the
            // callback.
            HttpClient.HttpPost<Model.ResponseModel.UuidStatusRes>("/getQRUuidStatus", qrUuid, action);
        }

        public static void UpdateLostStatus(Action<Model.PortalQuitRes> action, Model.RequestModel.QrUuidStatusReq qrUuid)
        {
            // Reuses the status request type to mark the uuid lost, and reads the reply with the
            // logout result type.
            HttpClient.HttpPost<PortalQuitRes>("/setQrUuidLost", qrUuid, action);
        }
    }
}
