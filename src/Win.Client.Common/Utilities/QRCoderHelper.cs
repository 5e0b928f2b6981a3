/*
 * Renders text as a QR code bitmap with QRCoder, using low error correction, black modules on
 * light blue and a quiet zone.
 */
using System.Drawing;
using QRCoder;
using Win.Client.Resources;

namespace Win.Client.Common.Utilities
{
    /// <summary>
    ///     二维码Helper类
    /// </summary>
    public static class QRCoderHelper
    {
        public static Bitmap Create(string text)
        {
            {
                // Level L recovers about 7% damage and gives the smallest symbol for a text.
                var level = "L";
                QRCodeGenerator.ECCLevel eccLevel;
                if (level == "L")
                    eccLevel = QRCodeGenerator.ECCLevel.L;
                else if (level == "M")
                    eccLevel = QRCodeGenerator.ECCLevel.M;
                else if (level == "Q")
                    eccLevel = QRCodeGenerator.ECCLevel.Q;
                else eccLevel = QRCodeGenerator.ECCLevel.H;

                using (var qrgen = new QRCodeGenerator())
                {
                    using (var qrCodeData = qrgen.CreateQrCode(text, eccLevel))
                    {
                        using (var qrCode = new QRCode(qrCodeData))
                        {
                            // At 10 pixels per module, a version 1 code of 21 modules plus a
                            // 4-module margin on each side is 290 pixels square. The caller owns
                            // the bitmap.
                            var qrCodeImage = qrCode.GetGraphic(10, Color.Black, Color.FromArgb(40, 203, 255), true);
                            return qrCodeImage;
                        }
                    }
                }
            }
        }
    }
}
