using System;
using Win.Client.Common.Utilities;
using System.Windows.Forms;
using Win.WinSkin.Controls;
using Win.WinSkin;
using Win.Client.Model;
using System.Timers;
using QRCoder;
using Win.Client.Model.RequestModel;
using Win.Client.Model.ResponseModel;

namespace Win.Client.Common.Business
{
    /// <summary>
    /// 二维码业务类
    /// </summary>
    public  class QRBuss
    {
        private static readonly System.Timers.Timer timer;
        static QRBuss()
        {
            timer = new System.Timers.Timer();
            timer.Interval = 2000;
            timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
        }
        public static void GetQRUUID(QrGetUuidReq qrGetUuidReq)
        {
            PortalHelper.GetUUidCode(qrGetUuidReq, new Action<UuidRes>((e) =>
            {
                 if (e.IsError)
                {
                    GlobalStart.QRString = "";
                    GlobalStart.QRErrorString = e.ErrorMessage;
                    GlobalStart.ShowUINull(GlobalStart.HideLoading, GlobalStart.ShowQRMain, EnableQRResetButton);
                }
                else {
                    GlobalStart.QRString = e.uuid;
                    GlobalStart.QRErrorString = e.ErrorMessage;
                    GlobalStart.QRStuts = null;
                    GlobalStart.ShowUINull(GlobalStart.HideLoading, GlobalStart.ShowQRMain, EnableQRResetButton);
                    timer.Start();
                }
            }));
        }
        public static void StopTimer()
        {
            timer.Stop();
        }
        public static void StartTimer()
        {
            timer.Start();
        }
        private static void EnableQRResetButton()
        {
            WinButton winBtn = ControlHelper.FindControl(GlobalStart.SkinMain, StaticVariable.winQrRestBtn) as WinButton;
            winBtn.Enabled = true;
        }
        private static void Timer_Elapsed(object sender, ElapsedEventArgs args)
        {
            QrUuidStatusReq uuidStatusReq = new QrUuidStatusReq();
            uuidStatusReq.uuid = GlobalStart.QRString;
            PortalHelper.GetQueryStatus(new Action<UuidStatusRes>(e =>
            {
                if (e.IsError)
                {
                    GlobalStart.QRString = "";
                    GlobalStart.QRErrorString = StaticVariable.qrErrorTip;
                    GlobalStart.ShowUINull(GlobalStart.CleanMain, GlobalStart.ShowQRMain);
                    GlobalStart.ShowUINull(GlobalStart.ShowQRRestBtn);
                    timer.Stop();
                    return;
                }

                if (GlobalStart.QRStuts != e.status && !string.IsNullOrEmpty(e.status))
                {
                    GlobalStart.QRStuts = e.status;

                    if (e.status != QRStatus.WAITING)
                    {
                        string status = GlobalStart.QRStuts;
                        if (status == QRStatus.CONFIRMED)
                        {
                            GlobalStart.QRErrorString = StaticVariable.qrConfirmedTip;
                            GlobalStart.SessionID = e.session_id;
                            GlobalStart.UserName = e.user_name;

                            User user = DataHelper.GetUser();
                            if (user == null) user = new User();
                            user.Name = e.user_name;
                            user.SessionID = e.session_id;
                            DataHelper.SaveUser(user);

                            StopTimer();
                        }
                        else if (status == QRStatus.SCANNED)
                        {
                            GlobalStart.QRErrorString = StaticVariable.qrScannedTip;
                        }
                        else if (status == QRStatus.CANCELED)
                        {
                            GlobalStart.QRErrorString = StaticVariable.qrCanceledTip;
                        }
                        else if (status == QRStatus.EXPIRED)
                        {
                            GlobalStart.QRString = null;
                            GlobalStart.QRErrorString = StaticVariable.qrExpiredTip;
                            GlobalStart.ShowUINull(GlobalStart.ShowQRRestBtn);
                            StopTimer();
                        }
                        else if (status == QRStatus.REFUSED)
                        {
                            GlobalStart.QRString = null;
                            GlobalStart.QRErrorString = StaticVariable.qrRefusedTip;
                            GlobalStart.ShowUINull(GlobalStart.ShowQRRestBtn);
                            StopTimer();
                        }

                        GlobalStart.ShowUINull(GlobalStart.ShowQRStatusPic, GlobalStart.ShowQRError);
                    }

                    if (e.status == QRStatus.CONFIRMED)
                    {
                        GlobalStart.ShowUINull(GlobalStart.HideLoading,
                        GlobalStart.HideCentLogo,
                        GlobalStart.CleanMain,
                        GlobalStart.ShowMain,
                        GlobalStart.RemoveLoginMessage,
                        GlobalStart.RemoveProgressBar,
                        GlobalStart.CleanTab);

                        GlobalStart.IsOnLine = true;

                        GlobalStart.AntiPorxyBuss.StartAntPorxy();
                        GlobalStart.USBBuss.StartUSBPorxy();
                        GlobalStart.NatBuss.StartNatPorxy();
                        GlobalStart.WifiBuss.StartWifiPorxy();
                    }
                }
            }), uuidStatusReq);
        }
    }
}
