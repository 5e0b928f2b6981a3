/*
 * Static focus handlers that swap a WinAlphaWaterTextBoxEx's background between two ImageResource
 * images, one while it has focus and one after it loses focus.
 */
using System;
using System.Windows.Forms;
using Win.Client.Resources;
using Win.WinSkin.Controls;

namespace Win.Client.Common.Controller
{
    public class LoginTextBoxController
    {
        public static void WinAlphaBlendTextBox_GotFocus(object sender, EventArgs e)
        {
            // The sender must be the text box itself, because any other type gives null here.
            WinAlphaWaterTextBoxEx textBox = sender as WinAlphaWaterTextBoxEx;
            textBox.BackgroundImage = ImageResource.输入框_输入状态;
        }

        public static void WinAlphaBlendTextBox_LostFocus(object sender, EventArgs e)
        {
            WinAlphaWaterTextBoxEx textBox = sender as WinAlphaWaterTextBoxEx;
            textBox.BackgroundImage = ImageResource.输入框_常态;
        }
    }

}
