/*
 * Factory methods build the two main-screen buttons, each a new skinned WinButton with the same
 * rounded style, white text and font, differing in position, label, images and click handler.
 * Clicks are routed to static handlers on MainButtonController, so no button state is kept here;
 * callers add the returned control to a form.
 */
namespace Win.Client.Common.FormView
{
    using System.Windows.Forms;
    using Win.WinSkin;
    using Win.WinSkin.Controls;
    using Win.Client.Resources;
    using System.Drawing;
    using Win.Client.Common.Controller;

    /// <summary>
    /// 主界面按钮
    /// </summary>
    public class MainButton
    {
        /// <summary>
        /// 初始化Timelong按钮
        /// </summary>
        /// <returns>WinButton</returns>
        public static WinButton NewTimeLongButton()
        {
            // Placed at (560, 25); only a normal image is set, so this button has no hover image
            // configured.
            WinButton btnTimeLong = new WinButton
            {
                TextShowMode = WinSkin.TextShowMode.Clear,
                TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit,
                ControlState = WinSkin.ControlState.Normal,
                AdaptImage = true,
                Location = new System.Drawing.Point(560, 25),
                NormalImage = ImageResource.btn_nomal,
                Radius = 8,
                RoundStyle = WinSkin.RoundStyle.All,
                Font = new Font("微软雅黑", 10, FontStyle.Regular),
                ForeColor = System.Drawing.Color.White,
                Text = StringResource.MainTimeLong,
                Name = "btnTimeLong"
            };

            // Subscribed before returning so the button is live once it is added; the handler is
            // static, so every button made by this method runs the same code.
            btnTimeLong.Click += new System.EventHandler(MainButtonController.Btntimelong_Click);
            return btnTimeLong;
        }

        /// <summary>
        /// 新建OffLine按钮
        /// </summary>
        public static WinButton NewOffLineButton()
        {
            // Sits 80 pixels right of the Timelong button at (640, 25) and, unlike it, also sets a
            // hover image.
            WinButton btnOffLine = new WinButton
            {
                TextShowMode = WinSkin.TextShowMode.Clear,
                TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit,
                ControlState = WinSkin.ControlState.Normal,
                AdaptImage = true,
                Location = new System.Drawing.Point(640, 25),
                NormalImage = ImageResource.btn_nomal,
                HoverImage = ImageResource.btn_hover,
                Radius = 8,
                RoundStyle = WinSkin.RoundStyle.All,
                Font = new Font("微软雅黑", 10, FontStyle.Regular),
                ForeColor = System.Drawing.Color.White,
                Text = StringResource.MainOffLine,
                Name = "btnOffLine",
            };

            btnOffLine.Click += new System.EventHandler(MainButtonController.BtnOffline_Click);
            return btnOffLine;
        }
    }
}
