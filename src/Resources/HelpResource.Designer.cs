// Stand-in for the original project's generated resource class (HelpResource.resx): placeholder help pictures
namespace Win.Client.Resources
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 帮助页面图片资源
    /// </summary>
    public class HelpResource
    {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Win.Client.Resources.HelpResource", typeof(HelpResource).Assembly);
                }
                return resourceMan;
            }
        }

        public static Bitmap B_LAN连接方式1 { get { return (Bitmap)ResourceManager.GetObject("B_LAN连接方式1"); } }
        public static Bitmap PC机连接无线网络方法x { get { return (Bitmap)ResourceManager.GetObject("PC机连接无线网络方法x"); } }
        public static Bitmap PC连接有线网络方法x { get { return (Bitmap)ResourceManager.GetObject("PC连接有线网络方法x"); } }
        public static Bitmap 光猫连接方法 { get { return (Bitmap)ResourceManager.GetObject("光猫连接方法"); } }
        public static Bitmap 路由器连接方法及关闭DHCP { get { return (Bitmap)ResourceManager.GetObject("路由器连接方法及关闭DHCP"); } }
    }
}
