using System;
using Newtonsoft.Json;

namespace Win.Client.Model
{
    /// <summary>
    /// 门户应答的基类，请求失败时由HttpClient设置错误信息
    /// </summary>
    [Serializable]
    public class BaseRes
    {
        /// <summary>
        /// 请求是否失败
        /// </summary>
        [JsonIgnore]
        public bool IsError { get; set; }

        /// <summary>
        /// 失败原因
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
