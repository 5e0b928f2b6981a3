using System;
using System.Configuration;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using RestSharp;
using Win.Client.Model;

namespace Win.Framework.Http
{
    /// <summary>
    /// 门户HTTP客户端：请求在工作线程上执行，回调也在该线程上
    /// </summary>
    public class HttpClient
    {
        private static string baseUrl = ConfigurationManager.AppSettings["PortalUrl"];

        /// <summary>
        /// 门户地址，默认取配置 PortalUrl
        /// </summary>
        public static string BaseUrl
        {
            get { return baseUrl; }
            set { baseUrl = value; }
        }

        /// <summary>
        /// GET请求，请求对象的属性作为查询参数
        /// </summary>
        public static void HttpGet<TReq, TRes>(string path, TReq req, Action<TRes> action) where TRes : BaseRes, new()
        {
            Execute(QueryRequest(path, req), action);
        }

        /// <summary>
        /// GET请求，不需要应答
        /// </summary>
        public static void HttpGet<TReq>(string path, TReq req)
        {
            Execute(QueryRequest(path, req), null);
        }

        /// <summary>
        /// GET请求相对地址url
        /// </summary>
        public static void HttpGet<TRes>(string path, string url, Action<TRes> action) where TRes : BaseRes, new()
        {
            Execute(new RestRequest(url, Method.GET), action);
        }

        /// <summary>
        /// GET请求相对地址url，回调原始应答
        /// </summary>
        public static void HttpGet(string path, string url, Action<IRestResponse> action)
        {
            Execute(new RestRequest(url, Method.GET), action);
        }

        /// <summary>
        /// POST请求，请求对象以JSON发送
        /// </summary>
        public static void HttpPost<TRes>(string path, object req, Action<TRes> action) where TRes : BaseRes, new()
        {
            RestRequest request = new RestRequest(path, Method.POST);
            request.AddParameter("application/json", JsonConvert.SerializeObject(req), ParameterType.RequestBody);
            Execute(request, action);
        }

        private static RestRequest QueryRequest(string path, object req)
        {
            RestRequest request = new RestRequest(path, Method.GET);
            foreach (PropertyInfo property in req.GetType().GetProperties())
            {
                object value = property.GetValue(req, null);
                if (value != null)
                {
                    request.AddQueryParameter(property.Name, value.ToString());
                }
            }
            return request;
        }

        private static void Execute<TRes>(RestRequest request, Action<TRes> action) where TRes : BaseRes, new()
        {
            Execute(request, new Action<IRestResponse>(response =>
            {
                TRes res = null;
                if (response.IsSuccessful)
                {
                    try
                    {
                        res = JsonConvert.DeserializeObject<TRes>(response.Content);
                    }
                    catch (JsonException)
                    {
                    }
                }
                if (res == null)
                {
                    res = new TRes();
                    res.IsError = true;
                    res.ErrorMessage = string.Format("网络请求失败：{0}", response.ErrorException != null ? response.ErrorMessage : (int)response.StatusCode + " " + response.StatusDescription);
                }
                if (action != null)
                {
                    action(res);
                }
            }));
        }

        private static void Execute(RestRequest request, Action<IRestResponse> action)
        {
            request.Timeout = 10000;
            Thread thread = new Thread(() =>
            {
                IRestResponse response = new RestClient(BaseUrl).Execute(request);
                if (action != null)
                {
                    action(response);
                }
            });
            thread.Start();
        }
    }
}
