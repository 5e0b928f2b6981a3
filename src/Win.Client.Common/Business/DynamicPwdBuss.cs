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
            var ssRequestThread = new Thread(getDynamicPwd);
            ssRequestThread.IsBackground = true;
            ssRequestThread.Start();
        }

        private void getDynamicPwd()
        {
            try
            {
                PortalHelper.GetDynamicPwdRes(_name, getDynamicPwdCallback);
            }
            catch (Exception ex)
            {
                UpdateStatus(StringResource.LoginPwdFalise + ex.Message);
            }
        }

        private void getDynamicPwdCallback(DynamicPwdRes ssIsConnectWifiRes)
        {
            bool flg = ssIsConnectWifiRes.res_code == StringResource.DynamicPwdResCode;
            if (!flg)
            {
                UpdateStatus(string.Format(StringResource.LoginPwdFaliseNode, string.IsNullOrEmpty(ssIsConnectWifiRes.msg) ? StringResource.LoginErrorNullWifi : ssIsConnectWifiRes.msg));
                return;
            }

            GlobalStart.DynamicPwd = ssIsConnectWifiRes.auth_code;
            UpdateStatus(StringResource.LoginPwdSuccess);
        }

        private void UpdateStatus(string msg)
        {
            GlobalStart.ShowLoginMessage(msg);
        }
    }
}
