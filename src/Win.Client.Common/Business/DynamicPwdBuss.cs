/*
 * Requests a dynamic login password for the stored name on a background thread and shows the
 * outcome through the shared login message display. The callback checks the response code against
 * the expected success code. On a match it stores the auth code in GlobalStart.DynamicPwd.
 * Otherwise it shows the response message, or a fallback text when that message is empty.
 */
using System;
using System.Threading;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Resources;

namespace Win.Client.Common.Business
{
    /// <summary>
    /// 获取动态登录密码
    /// </summary>
    public class DynamicPwdBuss
    {
        private readonly string _name;

        /// <summary>
        /// 获取动态登录密码
        /// </summary>
        public DynamicPwdBuss(string name)
        {
            this._name = name;
        }

        public void CreateGetDynamicPwdThread()
        {
            var requestThread = new Thread(getDynamicPwd);
            // A background thread does not keep the process alive after the foreground threads
            // end.
            requestThread.IsBackground = true;
            requestThread.Start();
        }

        private void getDynamicPwd()
        {
            try
            {
                PortalHelper.GetDynamicPwdRes(_name, getDynamicPwdCallback);
            }
            catch (Exception ex)
            {
                // Only exceptions raised while issuing the request reach here; they are reported
                // as a login failure with the exception text appended.
                UpdateStatus(StringResource.LoginPwdFalise + ex.Message);
            }
        }

        private void getDynamicPwdCallback(DynamicPwdRes dynamicPwdRes)
        {
            if (dynamicPwdRes.res_code != StringResource.DynamicPwdResCode)
            {
                UpdateStatus(string.Format(StringResource.LoginPwdFaliseNode, string.IsNullOrEmpty(dynamicPwdRes.msg) ? StringResource.LoginErrorNullWifi : dynamicPwdRes.msg));
                return;
            }

            // Other login code reads this shared value.
            GlobalStart.DynamicPwd = dynamicPwdRes.auth_code;
            UpdateStatus(StringResource.LoginPwdSuccess);
        }

        private void UpdateStatus(string msg)
        {
            GlobalStart.ShowLoginMessage(msg);
        }
    }
}
