/*
 * Static factories build preconfigured skinned controls for a login screen: a logo, an animated
 * loading box, a clickable button and a warning banner. Each call returns a new control with fixed
 * pixel positions and sizes, and the caller adds it to a form whose layout matches those
 * coordinates.
 */
using Win.WinSkin;
using Win.WinSkin.Controls;
using Win.Client.Resources;
using System.Drawing;

namespace Win.Client.Common.FormView
{
    public class LoginHomeImage
    {
        public static WinPictureBox NewCenterLogo()
        {
            WinPictureBox control = new WinPictureBox();
            control.BackColor = Color.Transparent;
            control.Image = ImageResource.LOGO1;
            // The logo's horizontal centre is 305 + 184/2 = 397, nearly the 360 + 75/2 = 397.5
            // centre of the loading box, so the two stack on one vertical axis.
            control.Location = new Point(305, 1);
            control.Name = "centerLogo";
            control.Size = new Size(184, 253);
            control.TabStop = false;
            return control;
        }

        public static WinGifBox NewLoading()
        {
            WinGifBox control = new WinGifBox();
            control.BackColor = Color.Transparent;
            control.Name = "loading";
            control.Image = ImageResource.正在连接;
            control.Location = new Point(360, 320);
            control.Size = new Size(75, 75);
            // RoundStyle.All rounds all four corners with radius 20 on this 75-pixel square.
            control.Radius = 20;
            control.RoundStyle = RoundStyle.All;
            return control;
        }
    }
    public class LoginHomeMisButton
    {
        public static Win.Client.Common.Controls.MisButton NewMisButton()
        {
            Win.Client.Common.Controls.MisButton control = new Win.Client.Common.Controls.MisButton();
            control.BackColor = Color.Transparent;
            control.BaseColor = Color.Transparent;
            control.ControlState = ControlState.Normal;
            control.Location = new Point(410, 360);
            control.Size = new Size(112, 32);
            control.RoundStyle = RoundStyle.All;
            control.NormalImage = ImageResource.重新获取_可点击;
            control.Radius = 28;
            control.Name = "btnmis";

            // The handler is static, so every button this factory creates routes its clicks to the
            // same controller method.
            control.Click += new System.EventHandler(Win.Client.Common.Controller.LoginButtonController.Btnmis_Click);
            return control;
        }
    }
    public class LoginHomeLabel
    {
        public static Win.WinSkin.Controls.WinLabel NewErrorLabel(string error)
        {
            Win.WinSkin.Controls.WinLabel control = new Win.WinSkin.Controls.WinLabel();
            WinSkin.DirectUI.UIPictureBox uiPictureBox= new Win.WinSkin.DirectUI.UIPictureBox();
            uiPictureBox.Size = new Size(17, 17);
            uiPictureBox.Image = Win.Client.Resources.ImageResource.警告符号;
            uiPictureBox.Location = new System.Drawing.Point(20, 8);
            // The icon sits inside the label at x 20 and is 17 pixels wide, ending at 37; TextLeft
            // of 40 starts the text just past it.
            control.DuiControlCollection.Add(uiPictureBox);

            control.BackColor = Color.FromArgb(255, 254, 185);
            control.Name = "lblHint";
            control.Size = new Size(798, 35);

            control.Font = new System.Drawing.Font("宋体", 11F, FontStyle.Regular);
            control.ForeColor = Color.FromArgb(175, 120, 15);
            // At x 1 with width 798 the banner spans to 799, and from y 564 with height 35 it ends
            // at 599.
            control.Location = new System.Drawing.Point(1, 564);
            control.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
           control.Text = error;
            control.TextLeft = 40;
            control.TextShowMode = TextShowMode.Auto;
            return control;
        }
    }
}
