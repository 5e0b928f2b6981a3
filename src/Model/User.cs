using System;

namespace Win.Client.Model
{
    /// <summary>
    /// 保存在本地的用户信息
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// 登录账号
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// 在线会话
        /// </summary>
        public string SessionID { get; set; }
    }
}
