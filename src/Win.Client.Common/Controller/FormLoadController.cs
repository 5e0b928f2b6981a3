/*
 * Static handlers for a main form's load and close events. Loading runs two setup calls and kills
 * the current process if either throws ApplicationException. Closing sets the close flag, shows
 * the loading view and runs the offline step on a separate thread.
 */
using System;
using Win.Client.Common.Business;
using Win.Client.OSManager;
using System.Diagnostics;

namespace Win.Client.Common.Controller
{
    /// <summary>
    /// 功能：管理主界面加载、退出
    /// </summary>
    public class FormLoadController
    {
        public static void SkinMain_Load(object sender, EventArgs e)
        {
            try
            {
                TaskManager.FindTaskmgr();
                GlobalStart.GetUserData();
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is caught here, so any other exception type passes on
                // to the caller.
                Process.GetCurrentProcess().Kill();
            }
        }

        public static void SkinMain_Closed(object sender, EventArgs e)
        {

            GlobalStart.IsClose = true; 
            var quitBuss = new QuitBuss(); 
            GlobalStart.ShowUINull(GlobalStart.ShowLoading);
             
            GlobalStart.RunThread(quitBuss.StartOFFLine);
        }
    }
}
