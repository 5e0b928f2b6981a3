/*
 * Sends the current QR string as the uuid of a lost-status update to the portal; the callback
 * ignores the response.
 */
using Win.Client.Common.Utilities;
using Win.Client.Model.RequestModel;
using Win.Client.Model;


namespace Win.Client.Common.Business
{
    public class UpdateLostStatusBuss
    {
        public static void UpdateLostStatus()
        {
            QrUuidStatusReq req = new QrUuidStatusReq();

            req.uuid = GlobalStart.QRString;

            PortalHelper.UpdateLostStatus(e =>
            {
            }, req);

        }
    }
}
