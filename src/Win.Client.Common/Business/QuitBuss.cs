/*
 * Sends a logout request to the portal on a worker thread and then updates client state from the
 * reply. On failure it hides the loading view and shows a warning. On success it clears the saved
 * user's session and stops the USB, Wi-Fi, NAT and anti-proxy services. It then resets the global
 * session, QR and online state and switches the UI to the login screen. If IsClose is set, it ends
 * the process.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Win.Client.Common.Utilities;
using Win.Client.Model;
using Win.Client.Resources;
using Win.OS.IpHlpApi;

namespace Win.Client.Common.Business
{
	public class QuitBuss
	{
		/// <summary>
		/// Returns a new ThreadStart on each call; the caller must run it on a thread for the quit
		/// request to be sent.
		/// </summary>
		public ThreadStart StartOFFLine
		{
			get
			{
				return new ThreadStart(SendQuitRequest);
			}
		}

		private void SendQuitRequest()
		{
			PortalQuitReq portalQuitReq = new PortalQuitReq();
			portalQuitReq.session_id = GlobalStart.SessionID;
			portalQuitReq.user_ip = IpHelper.GetIpAddress().GetCurrentAddress();
			portalQuitReq.quit_type = GlobalStart.QUIT_TYPE;
			// OnQuitResponse is handed to PortalHelper as the callback, so the rest of the logout
			// happens there.
			PortalHelper.GetQuit(portalQuitReq, new Action<PortalQuitRes>(OnQuitResponse));
		}

		private void OnQuitResponse(PortalQuitRes e)
		{
			bool success = e.res_code == "2000";
			if (!success)
			{
				GlobalStart.ShowUINull(GlobalStart.HideLoading);
				// IsClose is cleared here, so a failed quit while closing does not kill the
				// process later, and a fixed warning replaces the server's res_msg.
				if (GlobalStart.IsClose)
				{
					GlobalStart.IsClose = false;
					MessageBox.Show("注册信息缺失，请通过查询确认!", "警告!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					MessageBox.Show(e.res_msg, "警告!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return;
			}

			User user = DataHelper.GetUser();
			// With no stored user, an empty User is saved, so the stored SessionID ends up null
			// either way.
			if (user == null)
			{
				user = new User();
			}
			user.SessionID = null;
			DataHelper.SaveUser(user);

			Thread.Sleep(500);
			GlobalStart.USBBuss.StopUSBPorxy();
			GlobalStart.WifiBuss.StopWifiPorxy();
			GlobalStart.NatBuss.StopNatPorxy();
			GlobalStart.AntiPorxyBuss.StopAntPorxy();
			GlobalStart.SessionID = "2000";
			GlobalStart.QRString = null;
			GlobalStart.QRStuts = null;
			GlobalStart.IsOnLine = false;
			GlobalStart.ShowUINull(GlobalStart.HideLoading, GlobalStart.HideMain, GlobalStart.ShowLoginMain, GlobalStart.GetUserData);
			if (GlobalStart.IsClose)
			{
				// Kill ends the process at once, so no code after the queued UI switch gets a
				// chance to run.
				Process.GetCurrentProcess().Kill();
			}
		}
	}
}
