namespace Win.Client
{
    /// <summary>
    /// 客户端类型
    /// </summary>
    public class ClientType
    {
        /// <summary>
        /// PC客户端
        /// </summary>
        public const string Name = "1";
    }
}
