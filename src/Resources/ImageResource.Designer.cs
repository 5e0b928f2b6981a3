// Stand-in for the original project's generated resource class (ImageResource.resx): placeholder images of the skin
namespace Win.Client.Resources
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 界面图片资源（logo 为图标，正在连接/正在连接1 为动画 GIF）
    /// </summary>
    public class ImageResource
    {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Win.Client.Resources.ImageResource", typeof(ImageResource).Assembly);
                }
                return resourceMan;
            }
        }

        public static Bitmap LOGO1 { get { return (Bitmap)ResourceManager.GetObject("LOGO1"); } }
        public static Bitmap LogoTop { get { return (Bitmap)ResourceManager.GetObject("LogoTop"); } }
        public static Bitmap btn_hover { get { return (Bitmap)ResourceManager.GetObject("btn_hover"); } }
        public static Bitmap btn_nomal { get { return (Bitmap)ResourceManager.GetObject("btn_nomal"); } }
        public static Icon logo { get { return (Icon)ResourceManager.GetObject("logo"); } }
        public static Bitmap message_back { get { return (Bitmap)ResourceManager.GetObject("message_back"); } }
        public static Bitmap message_btn { get { return (Bitmap)ResourceManager.GetObject("message_btn"); } }
        public static Bitmap message_close_hover { get { return (Bitmap)ResourceManager.GetObject("message_close_hover"); } }
        public static Bitmap message_close_nomal { get { return (Bitmap)ResourceManager.GetObject("message_close_nomal"); } }
        public static Bitmap messagebox_okhover { get { return (Bitmap)ResourceManager.GetObject("messagebox_okhover"); } }
        public static Bitmap messagebox_oknormal { get { return (Bitmap)ResourceManager.GetObject("messagebox_oknormal"); } }
        public static Bitmap messagebox_usb { get { return (Bitmap)ResourceManager.GetObject("messagebox_usb"); } }
        public static Bitmap tab_hover { get { return (Bitmap)ResourceManager.GetObject("tab_hover"); } }
        public static Bitmap tab_nomal { get { return (Bitmap)ResourceManager.GetObject("tab_nomal"); } }
        public static Bitmap 关闭_hover { get { return (Bitmap)ResourceManager.GetObject("关闭_hover"); } }
        public static Bitmap 关闭_normal { get { return (Bitmap)ResourceManager.GetObject("关闭_normal"); } }
        public static Bitmap 失败 { get { return (Bitmap)ResourceManager.GetObject("失败"); } }
        public static Bitmap 开始升级 { get { return (Bitmap)ResourceManager.GetObject("开始升级"); } }
        public static Bitmap 成功 { get { return (Bitmap)ResourceManager.GetObject("成功"); } }
        public static Bitmap 扫一扫示意图 { get { return (Bitmap)ResourceManager.GetObject("扫一扫示意图"); } }
        public static Bitmap 按钮GIF_拷贝 { get { return (Bitmap)ResourceManager.GetObject("按钮GIF_拷贝"); } }
        public static Bitmap 故障申告 { get { return (Bitmap)ResourceManager.GetObject("故障申告"); } }
        public static Bitmap 最小化_hover { get { return (Bitmap)ResourceManager.GetObject("最小化_hover"); } }
        public static Bitmap 最小化_normal { get { return (Bitmap)ResourceManager.GetObject("最小化_normal"); } }
        public static Bitmap 未选中 { get { return (Bitmap)ResourceManager.GetObject("未选中"); } }
        public static Bitmap 查看帮助 { get { return (Bitmap)ResourceManager.GetObject("查看帮助"); } }
        public static Bitmap 正在连接 { get { return (Bitmap)ResourceManager.GetObject("正在连接"); } }
        public static Bitmap 正在连接1 { get { return (Bitmap)ResourceManager.GetObject("正在连接1"); } }
        public static Bitmap 用户密码 { get { return (Bitmap)ResourceManager.GetObject("用户密码"); } }
        public static Bitmap 短信密码 { get { return (Bitmap)ResourceManager.GetObject("短信密码"); } }
        public static Bitmap 警告符号 { get { return (Bitmap)ResourceManager.GetObject("警告符号"); } }
        public static Bitmap 记住密码_未选定 { get { return (Bitmap)ResourceManager.GetObject("记住密码_未选定"); } }
        public static Bitmap 记住密码_选定 { get { return (Bitmap)ResourceManager.GetObject("记住密码_选定"); } }
        public static Bitmap 输入框_常态 { get { return (Bitmap)ResourceManager.GetObject("输入框_常态"); } }
        public static Bitmap 输入框_输入状态 { get { return (Bitmap)ResourceManager.GetObject("输入框_输入状态"); } }
        public static Bitmap 选中框 { get { return (Bitmap)ResourceManager.GetObject("选中框"); } }
        public static Bitmap 重新生成二维码 { get { return (Bitmap)ResourceManager.GetObject("重新生成二维码"); } }
        public static Bitmap 重新获取_可点击 { get { return (Bitmap)ResourceManager.GetObject("重新获取_可点击"); } }
        public static Bitmap 重新获取_等待 { get { return (Bitmap)ResourceManager.GetObject("重新获取_等待"); } }
        public static Bitmap 重试大 { get { return (Bitmap)ResourceManager.GetObject("重试大"); } }
    }
}
