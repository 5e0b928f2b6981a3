/*
 * Builds a new, unparented thin progress bar with fixed position, size and colours; callers add it
 * to a form and advance Value, starting from 0 with Step 1.
 */
using System.Drawing;

using System.Windows.Forms;
using Win.WinSkin;
using Win.WinSkin.Controls;

namespace Win.Client.Common.FormView
{
    public class LoginProgressBar
    {
        public static WinProgressBarEx NewProgressBar()
        {
            WinProgressBarEx bar = new WinProgressBarEx();
            bar.Border = Color.Transparent;
            bar.FormatString = "";
            bar.InnerBorder = Color.Transparent;
            // With the 798 by 5 size below, the bar spans x 1 to 798 and y 559 to 563.
            bar.Location = new Point(1, 559);
            bar.Name = "loginPorgress";
            bar.RoundStyle = RoundStyle.None;
            bar.Size = new Size(798, 5);
            bar.Step = 1;
            bar.Style = ProgressBarStyle.Continuous;
            bar.TrackBack = Color.FromArgb(44, 155, 190);
            bar.TrackFore = Color.FromArgb(247, 178, 39);
            bar.Value = 0;
            return bar;
        }
    }
}
