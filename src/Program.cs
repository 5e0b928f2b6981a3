using System;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Win.Client.Common;
using Win.Client.Common.Controller;
using Win.Client.Common.Controls;
using Win.Client.Resources;
using Win.WinSkin.Forms;

namespace Win.Client
{
    /// <summary>
    /// 客户端入口
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 单实例锁：本机端口只能被一个客户端占用
        /// </summary>
        private static TcpListener instanceLock;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                instanceLock = new TcpListener(IPAddress.Loopback, int.Parse(ConfigurationManager.AppSettings["InstancePort"]));
                instanceLock.Start();
            }
            catch (SocketException)
            {
                MainOnlyForm form = new MainOnlyForm();
                form.AddError("客户端已在运行，请不要重复打开！");
                Application.Run(form);
                return;
            }
            Application.Run(CreateSkinMain());
        }

        /// <summary>
        /// 创建主窗体并显示登录面板
        /// </summary>
        public static SkinMain CreateSkinMain()
        {
            SkinMain skinMain = new SkinMain();
            skinMain.Size = new Size(800, 600);
            skinMain.StartPosition = FormStartPosition.CenterScreen;
            skinMain.BackColor = Color.FromArgb(40, 203, 255);
            skinMain.Icon = ImageResource.logo;
            skinMain.Text = "Win.Client";
            skinMain.Load += FormLoadController.SkinMain_Load;
            skinMain.FormClosed += FormLoadController.SkinMain_Closed;
            GlobalStart.SkinMain = skinMain;
            GlobalStart.SynchronizationContext = new WindowsFormsSynchronizationContext();
            GlobalStart.ShowLoginMain();
            return skinMain;
        }
    }
}
