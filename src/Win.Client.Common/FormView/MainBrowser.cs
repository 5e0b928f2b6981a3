/*
 * Creates a WebBrowser preset to a fixed region and start address, with its context menu, keyboard
 * shortcuts and script error dialogs turned off; the caller places it on a form.
 */
namespace Win.Client.Common.FormView
{
    using Win.WinSkin;

    /// <summary>
    /// Mian界面控件
    /// </summary>
    public class MainBrowser
    {
        /// <summary>
        /// 初始化Web浏览器对象
        /// </summary>
        public static System.Windows.Forms.WebBrowser NewWebBrowser()
        {
            System.Windows.Forms.WebBrowser webBrowser = new System.Windows.Forms.WebBrowser();

            webBrowser.IsWebBrowserContextMenuEnabled = false;
            webBrowser.Location = new System.Drawing.Point(1, 130);
            webBrowser.Name = "webBrowser";
            webBrowser.ScriptErrorsSuppressed = true;
            webBrowser.Size = new System.Drawing.Size(798, 469);
            webBrowser.WebBrowserShortcutsEnabled = false;
            // Assigning Url starts navigation to this absolute address.
            webBrowser.Url = new System.Uri("http://portal.example", System.UriKind.Absolute);

            return webBrowser;
        }
    }
}
