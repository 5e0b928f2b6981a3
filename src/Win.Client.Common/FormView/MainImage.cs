/*
 * Builds a transparent picture box showing the top logo at a fixed position and size, returning a
 * new control on each call.
 */
using Win.WinSkin.Controls;
using System.Drawing;
using Win.Client.Resources;
namespace Win.Client.Common.FormView
{
    public class MainImage
    {
        public static WinPictureBox NewMiniLogo()
        {
            WinPictureBox wpbImage = new WinPictureBox();

            wpbImage.BackColor = Color.Transparent;
            wpbImage.Image = ImageResource.LogoTop;
            wpbImage.Location = new System.Drawing.Point(20, 10);
            wpbImage.Name = "wpbImage";
            // The logo spans x 20 to 99, left of the header labels starting at 115.
            wpbImage.Size = new System.Drawing.Size(79, 59);
            wpbImage.TabStop = false;
            return wpbImage;
        }
    }
}
