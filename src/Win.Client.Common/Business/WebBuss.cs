/*
 * Opens a help or service page in the main window's embedded browser for a navigation menu label.
 * GetNavAddress maps the label to a fixed address and starts a new thread that calls Navigate,
 * discarding any exception it throws.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Win.Client.Common.Utilities;

namespace Win.Client.Common.Business
{
    public class WebBuss
    {
        public void GetNavAddress(string name)
        {
            // A label outside the switch leaves the address empty, and navigation still goes
            // ahead.
            string url = "";
            switch (name)
            {
                case "免费下载":
                    url = "http://www.download-site.example/download/240.html";
                    break;
                case "入门教程":
                    url = "http://www.guide-site.example/css/ysdj/answer/";
                    break;
                case "帮助中心":
                    url = "http://www.portal-site.example/help/index.html";
                    break;
                case "联系客服":
                    url =
                        @"http://wpa.qq.com/msgrd?v=3&uin=QQ_UIN&site=qq&menu=yes ";
                    break;
                case "关 于":
                    url = "http://www.portal-site.example/about/2";
                    break;
            }
            Thread thread = new Thread(() =>
            {
                try
                {
                    Navigate(url);
                }
                catch (Exception e)
                {
                }
            });
            thread.Start();
        }

        private void Navigate(string e)
        {
            ProcessClear.Clear();
            WebBrowser web = ControlHelper.FindControl(GlobalStart.SkinMain, "webBrowser") as WebBrowser;
            if (web != null)
            {
                // Navigate runs on the worker thread, so the browser call is marshalled to the
                // control's thread with Invoke; if the control is not found, nothing happens.
                web.Invoke((MethodInvoker)(() => web.Navigate(e)));
            }
        }
    }
}
