// Stand-in for the original project's generated resource class (Resources.resx): the message box caption
namespace Win.Client.Properties
{
    using System.Resources;

    /// <summary>
    /// 程序资源（消息框标题）
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Win.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static string CAP { get { return ResourceManager.GetString("CAP"); } }
    }
}
