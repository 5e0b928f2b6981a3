/*
 * Creates the account and password input boxes of the login screen through one shared builder.
 * Both boxes therefore get the same size, font, background, focus handlers and 20-character limit,
 * and differ only in name, placeholder text, position and whether input is masked. They sit at x
 * 280, 50 pixels apart vertically (y 310 and 360). Focus changes on either box go to the same
 * static methods on LoginTextBoxController.
 */
using System.Windows.Forms;
using Win.Client.Common.Controller;
using Win.Client.Resources;
using Win.WinSkin.Controls;
using System.Drawing;

namespace Win.Client.Common.FormView
{
    public class LoginHomeTextBox
    {
        /// <summary>
        /// 创建账号输入框
        /// </summary>
        /// <returns></returns>
        public static WinAlphaWaterTextBoxEx NewNameTextBox()
        {
            // Passing false for isPassword leaves the typed account text visible.
            return CreateTextBox("nameTextBox", "登录账号", new System.Drawing.Point(280, 310), false);
        }

        /// <summary>
        /// 创建密码输入框
        /// </summary>
        /// <returns></returns>
        public static WinAlphaWaterTextBoxEx NewPasswordTextBox()
        {
            // Passing true sets UseSystemPasswordChar, which masks the typed characters.
            return CreateTextBox("passwordTextBox", "登录密码", new System.Drawing.Point(280, 360), true);
        }

        /// <summary>
        /// 创建输入框
        /// </summary>
        /// <param name="name">输入框名称</param>
        /// <param name="tipsText">提示文本</param>
        /// <param name="location">位置</param>
        /// <param name="isPassword">是否为密码框</param>
        /// <returns></returns>
        private static WinAlphaWaterTextBoxEx CreateTextBox(string name, string tipsText, System.Drawing.Point location, bool isPassword)
        {
            WinAlphaWaterTextBoxEx winAlphaWaterTextBox = new WinAlphaWaterTextBoxEx();
            winAlphaWaterTextBox.BackgroundImage = ImageResource.输入框_常态;
            winAlphaWaterTextBox.BackgroundImageLayout = ImageLayout.Center;
            winAlphaWaterTextBox.Size = new System.Drawing.Size(238, 32);
            // AutoSize is cleared and Height is set again after it, so the box keeps the 32-pixel
            // height given in Size.
            winAlphaWaterTextBox.AutoSize = false;
            winAlphaWaterTextBox.Height = 32;
            winAlphaWaterTextBox.Location = location;
            winAlphaWaterTextBox.BorderStyle = BorderStyle.None;
            winAlphaWaterTextBox.BackAlpha = 0;
            winAlphaWaterTextBox.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            winAlphaWaterTextBox.SelectionStart = 20;

            // Both boxes share these two handlers, so any behavior that differs per box has to
            // come from the sender argument.
            winAlphaWaterTextBox.GotFocus += new System.EventHandler(LoginTextBoxController.WinAlphaBlendTextBox_GotFocus);
            winAlphaWaterTextBox.LostFocus += new System.EventHandler(LoginTextBoxController.WinAlphaBlendTextBox_LostFocus);

            winAlphaWaterTextBox.WordWrap = false;
            winAlphaWaterTextBox.Multiline = false;
            // The tipsText argument becomes the placeholder, drawn in white with a regular
            // 12-point font, while typed text uses the bold font set above.
            winAlphaWaterTextBox.WaterText = tipsText;
            winAlphaWaterTextBox.WaterWaterColor = Color.White;
            winAlphaWaterTextBox.WaterWaterFont = new System.Drawing.Font("微软雅黑", 12F);
            winAlphaWaterTextBox.Name = name;
            winAlphaWaterTextBox.TextLeft = 20;
            winAlphaWaterTextBox.UseSystemPasswordChar = isPassword;
            // Limits both the account and the password to at most 20 characters.
            winAlphaWaterTextBox.MaxLength = 20;

            return winAlphaWaterTextBox;
        }
    }
}
