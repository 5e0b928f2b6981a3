/*
 * Builds the controls for the main page's QR area: a QR code picture, a scan-guide picture beside
 * it, a status icon and a caption label. Each static factory returns a new control with a fixed
 * size, location and Name. The QR image and the status icon are chosen from GlobalStart values
 * read at the moment of the call.
 */
using System.Drawing;
using System.Windows.Forms;
using Win.Client.Common.Utilities;
using Win.WinSkin;
using Win.WinSkin.Controls;
using Win.Client.Resources;

namespace Win.Client.Common.FormView
{
    /// <summary>
    /// 主页面二维码
    /// </summary>
    public class MainQRImage
    {
        /// <summary>
        /// 创建单位二维码控件
        /// </summary>
        /// <returns></returns>
        public static WinPictureBox NewQRPictureBox()
        {
            WinPictureBox pictureBox = new WinPictureBox();
            pictureBox.Size = new Size(180, 180);
            // The QR bitmap is generated from GlobalStart.QRString on each call, so a control
            // built earlier keeps the old code if the string later changes; Zoom scales it into
            // the 180x180 box while keeping its aspect ratio.
            pictureBox.BackgroundImage = QRCoderHelper.Create(GlobalStart.QRString);
            pictureBox.Location = new System.Drawing.Point(260, 290);
            pictureBox.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBox.Name = "qrMainPanel";
            return pictureBox;
        }

        /// <summary>
        /// 创建扫一扫示意图控件
        /// </summary>
        /// <returns></returns>
        public static WinPictureBox NewQRHelperPictureBox()
        {
            WinPictureBox pictureBox = new WinPictureBox();
            pictureBox.Size = new Size(204, 264);
            pictureBox.BackgroundImage = ImageResource.扫一扫示意图;
            // X 440 equals the QR box's left edge 260 plus its width 180, so this image sits flush
            // against its right side.
            pictureBox.Location = new System.Drawing.Point(440, 300);
            pictureBox.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBox.Name = "loginMainPanel";
            return pictureBox;
        }

        /// <summary>
        /// 注册信息
        /// </summary>
        /// <returns></returns>
        public static WinGifBox NewQRStatPictureBox()
        {
            WinGifBox winGifBox = new WinGifBox();
            string QRStuts = GlobalStart.QRStuts;
            // Two values map to the failure image, two to the success image and one to the
            // connecting image. Any other value, null included, matches no branch and leaves Image
            // unset.
            if (QRStuts== "正在登记")
            {
                winGifBox.Image = ImageResource.正在连接1;
            }
            else if(QRStuts == "没有登记")
            {
                winGifBox.Image = ImageResource.失败;
            }
            else if (QRStuts == "QR_STATUS_FAILED_2")
            {
                winGifBox.Image = ImageResource.失败;
            }
            else if (QRStuts == "已经连接")
            {
                winGifBox.Image = ImageResource.成功;
            }
            else if (QRStuts == "QR_STATUS_SUCCESS_2")
            {
                winGifBox.Image = ImageResource.成功;
            }
            winGifBox.Size = new Size(61, 61);
            // The 61x61 icon spans x 318–379 and y 355–416, which lies inside the QR box's x
            // 260–440 and y 290–470.
            winGifBox.Location = new Point(318, 355);
            winGifBox.BackColor = Color.FromArgb(0,157,217);
            winGifBox.RoundStyle = RoundStyle.Round;
            winGifBox.Radius = 20;
            winGifBox.Name = "qrStatusImage";
            return winGifBox;
        }


        /// <summary>
        /// 说明信息
        /// </summary>
        /// <returns></returns>
        public static WinLabelNomal NewQrMessLabel(string text)
        {
            WinLabelNomal messlabel = new WinLabelNomal();
            messlabel.Size = new Size(160, 20);
            messlabel.BackColor = Color.Transparent;
            messlabel.Font = new Font("微软雅黑", 10, FontStyle.Regular);
            // The 160-wide label starts at x 272, so its centre (352) is close to the QR box's
            // centre (350).
            messlabel.Location = new Point(272, 457);
            messlabel.Text = text;
            messlabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            messlabel.ArtTextStyle = ArtTextStyle.None;
            messlabel.ForeColor = Color.White;
            messlabel.Name = "qrMessLable";
            return messlabel;
        }
    }

    
}
