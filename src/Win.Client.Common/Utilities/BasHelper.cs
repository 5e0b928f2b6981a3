using System.Configuration;

namespace Win.Client.Common.Utilities
{
    /// <summary>
    /// BAS信息
    /// </summary>
    public class BasHelper
    {
        /// <summary>
        /// 配置的BAS名称，未配置时为空
        /// </summary>
        public static string GetBasName()
        {
            return ConfigurationManager.AppSettings["BasName"] ?? "";
        }
    }
}
