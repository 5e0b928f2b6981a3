/*
 * Static click handlers for the main window's buttons. The Btntimelong handler does nothing. The
 * offline handler shows a loading UI, records a quit reason in GlobalStart and hands
 * QuitBuss.StartOFFLine to GlobalStart.RunThread.
 */
using System;
using Win.Client.Common.Business;
using Win.WinSkin.Controls;
using Win.WinSkin.DirectUI;
using Win.Client.Resources;
using Win.Client.Common.FormView;
using System.Windows.Forms;

namespace Win.Client.Common.Controller
{
    /// <summary>
    /// 主框体主按钮
    /// </summary>
    public class MainButtonController
    {
        /// <summary>
        /// 打卡话费
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btntimelong_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 下线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void BtnOffline_Click(object sender, EventArgs e)
        {
            QuitBuss quit = new QuitBuss();
            GlobalStart.ShowUINull(GlobalStart.ShowLoading);
            // The quit reason is set before RunThread is called, so it is already stored when
            // StartOFFLine is handed over.
            GlobalStart.QUIT_TYPE = "强制下线退出";
            GlobalStart.RunThread(quit.StartOFFLine);
        }
    }
}
