/*
 * Decides at login whether a stored session can be resumed or the user must authenticate again.
 * CheckOnline asks the portal about the stored session ID. The callback either restores online
 * state, shows the main UI and starts the proxy services, or falls back to ShowModel, which runs
 * authentication behind a progress bar.
 */
using System;
using Win.Client.Model;

using Win.Client.Common.Controller;
using Win.OS;
using Win.Client.Model.ResponseModel;

namespace Win.Client.Common.Business
{
    public class LoginProgressBarBuss
    {
        /// <summary>
        /// ShowModel and the callback read these, so CheckOnline must set them first.
        /// </summary>
        public string Name { get; set; }
        public string Password { get; set; }

        //验证是否在线
        public void CheckOnline(string name, string password)
        {
            this.Name = name;
            this.Password = password;

            //在线验证
            User user = Utilities.DataHelper.GetUser();
            // With no stored user or session ID there is nothing to verify, so a fresh login
            // starts.
            if (user == null)
            {
                ShowModel();
                return;
            }

            if (user.SessionID != null)
            {
                Common.Utilities.PortalHelper.CheckOnLine(user.SessionID, new Action<CheckOnLineRes>(CheckOnLineSuccessHandler));
            }
            else
            {
                ShowModel();
            }
        }

        //显示模态
        private void ShowModel()
        {
            if (GlobalStart.IsSaveUser)
            {
                User user = new Win.Client.Model.User();
                user.Name = this.Name;
                user.PassWord = this.Password;
                // Only name and password are set on the saved user.
                Common.Utilities.DataHelper.SaveUser(user);
            }

            AuthBuss authBuss = new AuthBuss(Name, Password);

            GlobalStart.ShowUINull(GlobalStart.ShowLoading, GlobalStart.ShowProgressBar);

            // The controller must hold AuthBuss before StartDetect runs.
            Controller.LoginProgressBarController.AuthBuss = authBuss;
            Controller.LoginProgressBarController.StartDetect();
        }

        //检测用户在线状态返回
        private void CheckOnLineSuccessHandler(CheckOnLineRes obj)
        {
            // Any code other than "0" means the session is not online, so the user logs in again.
            if ("0" != obj.res_code)
            {
                this.ShowModel();
                return;
            }

            GlobalStart.UserName = this.Name;
            // The session ID is reread from stored data, not taken from the response.
            GlobalStart.SessionID = Utilities.DataHelper.GetUser().SessionID;
            GlobalStart.IsOnLine = true;

            GlobalStart.ShowUINull(GlobalStart.HideLoading, GlobalStart.HideCentLogo,
                GlobalStart.CleanMain, GlobalStart.ShowMain, GlobalStart.RemoveLoginMessage, GlobalStart.RemoveProgressBar, GlobalStart.CleanTab);

            // The proxy services start only after online state and the main UI are set.
            GlobalStart.AntiPorxyBuss.StartAntPorxy();
            GlobalStart.USBBuss.StartUSBPorxy();
            GlobalStart.NatBuss.StartNatPorxy();
            GlobalStart.WifiBuss.StartWifiPorxy();
        }
    }
}
