/*
 * Logs a user on through the portal and sets up the client's session afterwards. AddOnLine builds
 * a request from the credentials, the client type, the device name, the BAS name, the application
 * version and the current local IP. It sends the request through PortalHelper.GetAuth. On failure
 * the callback stores the server message and shows the fault screen. On success it records the
 * session ID in GlobalStart and the saved user, stops the QR timer, and switches to the main view.
 * It then starts four proxy-related services. StartOnLine exposes AddOnLine as a ThreadStart so
 * that a caller can run the login on its own thread.
 */
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.OS;
using IpHlpApi = Win.OS.IpHlpApi;

namespace Win.Client.Common.Business
{
    /// <summary>
    /// 认证业务
    /// </summary>
    public class AuthBuss
    {
        /// <summary>
        /// 用户名
        /// </summary>
        private readonly string name;
        /// <summary>
        /// 密码
        /// </summary>
        private readonly string password;
        /// <summary>
        /// IP对象
        /// </summary>
        private IpHlpApi.IpAddress ip;

        /// <summary>
        /// 初始化认证所需参数
        /// </summary>
        /// <param name="name">登录用户名</param>
        /// <param name="password">登录密码</param>
        public AuthBuss(string name, string password)
        {
            this.name = name;
            this.password = password;
        }

        /// <summary>
        /// 登录名
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
        }

        /// <summary>
        /// 启动认证前所有线程的参数
        /// </summary>
        public System.Threading.ThreadStart StartOnLine
        {
            // Each get makes a new delegate bound to this instance, which can be passed to a
            // Thread.
            get
            {
                return new System.Threading.ThreadStart(this.AddOnLine);
            }
        }

        /// <summary>
        /// 认证设置
        /// </summary>
        private void AddOnLine()
        {
            PortalAuthReq auth = new PortalAuthReq();
            auth.client_type = Client.ClientType.Name;
            auth.device_name = OSHelper.Name;
            auth.bas_name = BasHelper.GetBasName();
            auth.client_version = System.Windows.Forms.Application.ProductVersion;
            auth.user_name = this.Name;
            auth.password = this.Password;
            // The address is looked up again on each login and kept in a field; only the current
            // address string goes into the request.
            this.ip = IpHlpApi.IpHelper.GetIpAddress();
            auth.user_ip = this.ip.GetCurrentAddress();
            PortalHelper.GetAuth(
                auth,
                e =>
                {
                    // Only Up.Success counts as success; every other code takes the failure path.
                    bool result = e.res_code == Up.Success;
                    if (!result)
                    {
                        // The server message is stored in GlobalStart before the UI actions are
                        // queued.
                        GlobalStart.ErrorMessage = e.msg;
                        GlobalStart.ShowUINull(
                                   GlobalStart.HideLoading,
                                   GlobalStart.RemoveLoginMessage,
                                   GlobalStart.ShowFaultMain,
                                   GlobalStart.GetUserData);
                        // Returning here skips the session setup and keeps the monitoring services
                        // stopped.
                        return;
                    }

                    GlobalStart.SessionID = e.session_id;
                    // When no user is stored, a new User is created so that the session ID is
                    // still saved.
                    User user = DataHelper.GetUser();
                    if (user == null)
                    {
                        user = new User();
                    }
                    user.SessionID = e.session_id;
                    DataHelper.SaveUser(user);
                    // The QR login timer is stopped once the login succeeds.
                    QRBuss.StopTimer();
                    GlobalStart.UserName = this.Name;
                    // result is always true here, because failures have already returned.
                    GlobalStart.IsOnLine = result;
                    GlobalStart.ShowUINull(
                                       GlobalStart.HideLoading,
                                       GlobalStart.HideCentLogo,
                                       GlobalStart.ShowMain,
                                       GlobalStart.RemoveLoginMessage,
                                       GlobalStart.RemoveProgressBar,
                                       GlobalStart.CleanTab);
                    // The four services start only after a successful login, in this order.
                    GlobalStart.AntiPorxyBuss.StartAntPorxy();
                    GlobalStart.USBBuss.StartUSBPorxy();
                    GlobalStart.NatBuss.StartNatPorxy();
                    GlobalStart.WifiBuss.StartWifiPorxy();
                });
        }
    }
}
