/*
 * Builds two preconfigured skinned check buttons for the login form, one for remembering the
 * account and one switching between user-password and SMS-password images. Each starts checked and
 * is wired to a static handler on MisCheckPasswordController; every call returns a new control at
 * a fixed position.
 */
using Win.Client.Resources;
using Win.WinSkin.Controls;

namespace Win.Client.Common.FormView
{
    public class LoginCheckButton
    {
        /// <summary>
        /// new一个记住帐号复选框
        /// </summary>
        public static WinCheckButton NewCheckUser()
        {
            WinCheckButton checkUser = new WinCheckButton();
            // The handler is attached before Checked is set, so that assignment can reach the
            // controller if the control raises the event on it.
            checkUser.CheckedChanged += Win.Client.Common.Controller.MisCheckPasswordController.WinSaveCheckButton_CheckedChanged;
            checkUser.Checked = true;
            checkUser.CheckedNormal = ImageResource.记住密码_选定;
            checkUser.UncheckedNormal = ImageResource.记住密码_未选定;
            checkUser.CheckOnClick = true;
            // Matches the checked image because the box starts checked.
            checkUser.NormalImage = ImageResource.记住密码_选定;
            checkUser.Location = new System.Drawing.Point(285, 430);
            checkUser.Name = "checkUser";
            return checkUser;
        }

        /// <summary>
        /// new一个记住短信验证密码复选框
        /// </summary>
        public static WinCheckButton NewMisCheckPassword()
        {
            WinCheckButton misCheckPassword;
            misCheckPassword = new WinCheckButton();
            misCheckPassword.Checked = true;
            misCheckPassword.ControlState = WinSkin.ControlState.Normal;
            // Checked shows the user-password image and unchecked shows the SMS-password image.
            misCheckPassword.CheckedNormal = ImageResource.用户密码;
            misCheckPassword.UncheckedNormal = ImageResource.短信密码;
            misCheckPassword.CheckOnClick = true;
            misCheckPassword.NormalImage = ImageResource.用户密码;
            misCheckPassword.Location = new System.Drawing.Point(410, 420);
            misCheckPassword.Name = "misCheckPassword";
            // The handler is attached after Checked is set, so that initial assignment cannot
            // invoke it.
            misCheckPassword.CheckedChanged += Win.Client.Common.Controller.MisCheckPasswordController.WinCheckButton_CheckedChanged;
            return misCheckPassword;
        }
    }
}
