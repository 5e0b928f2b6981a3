/*
 * Builds the image-only skinned buttons for the login screen, creating a new control on each call
 * and keeping no state between calls. Every factory applies the same base styling (image-only text
 * mode, transparent background, Normal state, image fitting). It then sets a fixed location, a
 * control name, resource images and a Click handler. Each handler is a static method on
 * LoginButtonController, so click behaviour lives there, not here. Nothing here adds the button to
 * a form; the caller owns the returned control and must place it.
 */
namespace Win.Client.Common.FormView
{
    public class LoginHomeButton
    {

        public static Win.WinSkin.Controls.WinButton NewCloseButton()
        {
            Win.WinSkin.Controls.WinButton winButton1 = new Win.WinSkin.Controls.WinButton();

            winButton1.TextShowMode = Win.WinSkin.TextShowMode.Img;
            winButton1.BackColor = System.Drawing.Color.Transparent;
            // Only this factory also makes BaseColor transparent; the other factories leave the
            // control's default BaseColor.
            winButton1.BaseColor = System.Drawing.Color.Transparent;
            winButton1.ControlState = Win.WinSkin.ControlState.Normal;
            winButton1.AdaptImage = true;
            // Same row (y = 6) as the minimise button at x = 729, which puts this one 34 pixels to
            // its right.
            winButton1.Location = new System.Drawing.Point(763, 6);

            winButton1.HoverImage = global::Win.Client.Resources.ImageResource.关闭_hover;
            winButton1.Name = "btnclose";
            winButton1.NormalImage = global::Win.Client.Resources.ImageResource.关闭_normal;
            // The handler is static, so the button holds no reference to any form instance.
            // Because the button is brand new, the handler is attached exactly once.
            winButton1.Click += Controller.LoginButtonController.Btnclose_Click;
            return winButton1;

        }
        public static Win.WinSkin.Controls.WinButton NewMiniButton()
        {
             

            Win.WinSkin.Controls.WinButton winButton2 ;


                winButton2 = new Win.WinSkin.Controls.WinButton();
                winButton2.TextShowMode = Win.WinSkin.TextShowMode.Img;
                winButton2.BackColor = System.Drawing.Color.Transparent;
                winButton2.ControlState = Win.WinSkin.ControlState.Normal;
                winButton2.AdaptImage = true;

            winButton2.Location = new System.Drawing.Point(729, 6);
            // Only the close and minimise buttons get a hover image; the larger buttons below set
            // just a normal image.
            winButton2.HoverImage = global::Win.Client.Resources.ImageResource.最小化_hover;
                winButton2.Name = "btnmini";
                winButton2.NormalImage = global::Win.Client.Resources.ImageResource.最小化_normal; 
                winButton2.Click += Controller.LoginButtonController.Btnmini_Click;
 
            return winButton2;

        }
        public static Win.WinSkin.Controls.WinButton NewLoginButton()
        {

            Win.WinSkin.Controls.WinButton winButton3;
             
                winButton3 = new Win.WinSkin.Controls.WinButton();
                winButton3.TextShowMode = Win.WinSkin.TextShowMode.Img;
                winButton3.BackColor = System.Drawing.Color.Transparent;
                winButton3.ControlState = Win.WinSkin.ControlState.Normal;
                winButton3.AdaptImage = true;

            // This is the same point, (280, 480), that NewRestButton uses, so the two buttons
            // overlap if both are on one form at the same time.
            winButton3.Location = new System.Drawing.Point(280, 480);
                // Every factory from here down sets this same pair, Radius 8 with RoundStyle.All;
                // the two small buttons above set neither.
                winButton3.Radius = 8;
                winButton3.RoundStyle = Win.WinSkin.RoundStyle.All;
                winButton3.Name = "btnlogin";
                winButton3.NormalImage = global::Win.Client.Resources.ImageResource.按钮GIF_拷贝;
            winButton3.Click += Controller.LoginButtonController.Btnlogin_Click;
                return winButton3;
        }
        public static Win.WinSkin.Controls.WinButton NewRestButton()
        {

            Win.WinSkin.Controls.WinButton winButton3;

             
                winButton3 = new Win.WinSkin.Controls.WinButton();
                winButton3.TextShowMode = Win.WinSkin.TextShowMode.Img;
                winButton3.BackColor = System.Drawing.Color.Transparent;
                winButton3.ControlState = Win.WinSkin.ControlState.Normal;
                winButton3.AdaptImage = true;

            // Matches the login button's point, so a caller showing both in one form would stack
            // them.
            winButton3.Location = new System.Drawing.Point(280, 480);
                winButton3.Radius = 8;
                winButton3.RoundStyle = Win.WinSkin.RoundStyle.All;
                winButton3.Name = "btnrest";
                winButton3.NormalImage = global::Win.Client.Resources.ImageResource.重试大;
            // The button's click goes to its own controller handler, separate from the one the
            // login button uses.
            winButton3.Click += Controller.LoginButtonController.Btnrest_Click;
            return winButton3;
        }
        public static Win.WinSkin.Controls.WinButton NewFaultButton()
        {
            Win.WinSkin.Controls.WinButton winButton;


            winButton = new Win.WinSkin.Controls.WinButton();
            winButton.TextShowMode = Win.WinSkin.TextShowMode.Img;
            winButton.BackColor = System.Drawing.Color.Transparent;
            winButton.ControlState = Win.WinSkin.ControlState.Normal;
            winButton.AdaptImage = true;

            // NewHelperButton also uses (280, 440), 40 pixels above the login and retry buttons' y
            // of 480, so this button and the helper button overlap each other.
            winButton.Location = new System.Drawing.Point(280, 440);
            winButton.Radius = 8;
            winButton.RoundStyle = Win.WinSkin.RoundStyle.All;
            winButton.Name = "btnFault";
            winButton.NormalImage = global::Win.Client.Resources.ImageResource.故障申告;
            // Wired to its own static handler, so any change to what this button does belongs in
            // LoginButtonController.
            winButton.Click += Controller.LoginButtonController.BtnFault_Click;
            return winButton;
        }

        public static Win.WinSkin.Controls.WinButton NewHelperButton()
        {
            Win.WinSkin.Controls.WinButton winButton;


            winButton = new Win.WinSkin.Controls.WinButton();
            winButton.TextShowMode = Win.WinSkin.TextShowMode.Img;
            winButton.BackColor = System.Drawing.Color.Transparent;
            winButton.ControlState = Win.WinSkin.ControlState.Normal;
            winButton.AdaptImage = true;

            // Shares its point with the button from NewFaultButton.
            winButton.Location = new System.Drawing.Point(280, 440);
            winButton.Radius = 8;
            winButton.RoundStyle = Win.WinSkin.RoundStyle.All;
            winButton.Name = "btnHelper";
            winButton.NormalImage = global::Win.Client.Resources.ImageResource.查看帮助;
            winButton.Click += Controller.LoginButtonController.BtnHelper_Click;
            return winButton;
        }

        public static Win.WinSkin.Controls.WinButton NewUpdateButton()
        {
            Win.WinSkin.Controls.WinButton winButton;
            winButton = new Win.WinSkin.Controls.WinButton();
            winButton.TextShowMode = Win.WinSkin.TextShowMode.Img;
            winButton.BackColor = System.Drawing.Color.Transparent;
            winButton.ControlState = Win.WinSkin.ControlState.Normal;
            winButton.AdaptImage = true;

            // (300, 460) matches no other factory's point, so this button lands 20 pixels right of
            // and between the 440 and 480 rows.
            winButton.Location = new System.Drawing.Point(300, 460);
            winButton.Radius = 8;
            winButton.RoundStyle = Win.WinSkin.RoundStyle.All;
            winButton.Name = "btnUpdate";
            winButton.NormalImage = global::Win.Client.Resources.ImageResource.开始升级;
            // As with the other factories, each call returns a new button with its own single
            // subscription to the static handler.
            winButton.Click += Controller.LoginButtonController.BtnUpdate_Click;
            return winButton;
        }
    }
}
