using System;

namespace Win.OS
{
    /// <summary>
    /// 操作系统信息
    /// </summary>
    public class OSHelper
    {
        /// <summary>
        /// 计算机名
        /// </summary>
        public static string Name
        {
            get { return Environment.MachineName; }
        }
    }
}
