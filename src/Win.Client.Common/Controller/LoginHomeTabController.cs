/*
 * Static click handlers switch the home screen between the normal login form and QR-code login,
 * and refresh the QR code. Each handler first updates the tab buttons' images and enabled states
 * and clears the main area. The normal-login handler then stops the QR timer and shows the login
 * form. The two QR handlers build a UUID request from the local IP, the BasHelper name, the
 * product version and the OS name, send it through QRBuss.GetQRUUID, and then start the QR timer.
 */
using Win.Client.Common.Business;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Model.RequestModel;
using Win.Client.Model.ResponseModel;
using Win.Client.Resources;
using Win.OS.IpHlpApi;
using System;
using System.Windows.Forms;
using Win.Client.OSManager;
using Win.WinSkin.Controls;
using System.ServiceProcess;


namespace Win.Client.Common.Controller
{
    /// <summary>
    /// 主页选项卡对应方法
    /// </summary>
    public class LoginHomeTabController
    {
        public static void Btnnomal_Click(Object sender, EventArgs e)
        {
            // The sender must be a WinButton, or btn is null and the next line throws.
            WinButton btn = sender as WinButton;
            btn.NormalImage = ImageResource.选中框;
            WinButton btnqr = ControlHelper.FindControl(GlobalStart.SkinMain, "QRTabButton") as WinButton;
            btnqr.NormalImage = ImageResource.未选中;
            btn.Enabled = false;
            btnqr.Enabled = true;
            UpdateLostStatusBuss.UpdateLostStatus();
            // Stops the timer that the QR handlers start, before the login form replaces the QR
            // view.
            QRBuss.StopTimer();
            GlobalStart.CleanMain();
            GlobalStart.ShowLoginMain();
            GlobalStart.GetUserData();
        }
        public static void Btnqrrest_Click(Object sender, EventArgs e)
        {
            // Hands CleanMain and HideQRRestBtn to ShowUINull before a new UUID is requested.
            GlobalStart.ShowUINull(GlobalStart.CleanMain, GlobalStart.HideQRRestBtn);
            QrGetUuidReq req = new QrGetUuidReq();
            req.user_ip = IpHelper.GetIpAddress().GetCurrentAddress();
            req.bas_name = BasHelper.GetBasName();
            req.client_type = "1";
            req.client_version = Application.ProductVersion;
            req.device_name = OS.OSHelper.Name;
            QRBuss.GetQRUUID(req);
            // The timer starts only after the UUID request has been sent.
            QRBuss.StartTimer();
        }

        public static void Btnqr_Click(Object sender, EventArgs e)
        {
            WinButton btn = sender as WinButton;
            btn.NormalImage = ImageResource.选中框;
            WinButton btnnormal = ControlHelper.FindControl(GlobalStart.SkinMain, "nomalTabButton") as WinButton;
            btnnormal.NormalImage = ImageResource.未选中;
            btn.Enabled = false;
            btnnormal.Enabled = false;
            GlobalStart.CleanMain();
            // Clears any QR error text before a new UUID is requested.
            GlobalStart.QRErrorString = null;
            QrGetUuidReq req = new QrGetUuidReq();
            req.user_ip = IpHelper.GetIpAddress().GetCurrentAddress();
            req.bas_name = BasHelper.GetBasName();
            req.client_type = "1";
            req.client_version = Application.ProductVersion;
            req.device_name = OS.OSHelper.Name;
            QRBuss.GetQRUUID(req);
            QRBuss.StartTimer();
        }

    }
}
