/*
 * Builds the login screen's two tab buttons and the button that regenerates the QR code, each as a
 * new WinButton whose click is wired to a static handler on LoginHomeTabController. The two tab
 * buttons share all styling and sit on one row at y 260, 119 pixels apart (x 280 and 399). The
 * normal-login tab starts on the selected-frame image and the QR tab on the unselected one, so a
 * freshly built pair shows normal login as active. Every call creates a new control and a new
 * Font, and the caller must add the control to a form.
 */
using Win.Client.Common.Controller;
using System.Drawing;
using Win.Client.Resources;
using Win.WinSkin;
using Win.Client.Common.FormView;
using Win.WinSkin.Controls;

namespace Win.Client.Common.FormView
{
    public class LoginHomeTab
    {
        /// <summary>
        /// 生成切换普通登录按钮
        /// </summary>
        /// <returns></returns>
        public static WinButton NewNomalTabButton()
        {
            // Rounding only the top corners with radius 8 gives the tab shape; the position is in
            // fixed pixels, so moving this tab means moving the QR tab at x 399 too to keep the
            // row aligned.
            WinButton winButton = new WinButton
            {
                TextShowMode = TextShowMode.CurveText,
                Font = new System.Drawing.Font("微软雅黑", 11F),
                ForeColor = Color.White,
                BackColor = Color.Transparent,
                ControlState = ControlState.Normal,
                AdaptImage = true,
                Location = new System.Drawing.Point(280, 260),
                Radius = 8,
                RoundStyle = RoundStyle.Top,
                Name = "nomalTabButton",
                NormalImage = ImageResource.选中框,
                Text = "普通登录"
            };
            // The handler is static, so every button returned here raises the same controller
            // method whichever form hosts it.
            winButton.Click += new System.EventHandler(LoginHomeTabController.Btnnomal_Click);
            return winButton;
        }

        /// <summary>
        /// 生成切换二维码登录按钮
        /// </summary>
        /// <returns></returns>
        public static WinButton NewQRTabButton()
        {
            WinButton winButton = new WinButton
            {
                TextShowMode = TextShowMode.CurveText,
                Font = new System.Drawing.Font("微软雅黑", 11F),
                ForeColor = Color.White,
                BackColor = Color.Transparent,
                ControlState = ControlState.Normal,
                AdaptImage = true,
                Location = new System.Drawing.Point(399, 260),
                Radius = 8,
                RoundStyle = RoundStyle.Top,
                Name = "QRTabButton",
                NormalImage = ImageResource.未选中,
                Text = "扫码登录"
            };
            winButton.Click += new System.EventHandler(LoginHomeTabController.Btnqr_Click);
            return winButton;
        }

        /// <summary>
        /// 重新生成二维码按钮
        /// </summary>
        /// <returns></returns>
        public static WinButton NewQRRestButton()
        {
            // This button has no text and rounds all four corners, so its image alone carries the
            // label; x 280 matches the normal tab and the input boxes, keeping their left edges in
            // line.
            WinButton winButton = new WinButton
            {
                TextShowMode = TextShowMode.NoText,
                BackColor = Color.Transparent,
                ControlState = ControlState.Normal,
                AdaptImage = true,
                Location = new System.Drawing.Point(280, 480),
                Radius = 8,
                RoundStyle = RoundStyle.All,
                Name = "qrRestBtn",
                NormalImage = ImageResource.重新生成二维码
            };
            winButton.Click += new System.EventHandler(LoginHomeTabController.Btnqrrest_Click);
            return winButton;
        }
    }
}
