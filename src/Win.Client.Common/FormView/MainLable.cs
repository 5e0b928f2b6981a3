/*
 * Builds two header labels with fixed positions, colours and fonts: a message label that shows a
 * resource string, and a time label with rounded corners that is started before it is returned.
 * Each call creates a new control.
 */
using Win.WinSkin.Controls;
using System.Drawing;
using Win.Client.Resources;
using System.Windows.Forms;
using Win.WinSkin;
using Win.Client.Common.Controls;

namespace Win.Client.Common.FormView
{
    public class MainLable
    {
        public static WinLabel NewMessLabel()
        {
            WinLabel welMessage = new WinLabel();
            welMessage.BackColor = Color.FromArgb(40, 203, 255);
            welMessage.Font = new System.Drawing.Font("微软雅黑", 11F);
            welMessage.ForeColor = Color.White;
            // Starts at x 115, right of the 79-wide logo placed at x 20 (ending at 99); its 200
            // width ends at 315.
            welMessage.Location = new System.Drawing.Point(115, 35);
            welMessage.Name = "welMessage";
            welMessage.Size = new System.Drawing.Size(200, 15);
            welMessage.Text = StringResource.MainLable;
            welMessage.TextAlign = ContentAlignment.MiddleLeft;
            welMessage.TextShowMode = TextShowMode.Auto;
            return welMessage;
        }

        public static ClientLable NewTimeLabel()
        {
            ClientLable tmTime = new ClientLable();
            tmTime.BackColor = Color.FromArgb(32, 181, 229);
            tmTime.Font = new System.Drawing.Font("微软雅黑", 24F);
            tmTime.ForeColor = Color.White;
            // At x 325 it sits 10 pixels past the message label's right edge at 315.
            tmTime.Location = new System.Drawing.Point(325, 20);
            tmTime.Text = "yyyy-MM-dd\r\n  HH:mm";
            tmTime.Name = "tmTime";
            tmTime.Radius = 10;
            tmTime.RoundStyle = RoundStyle.All;
            tmTime.Size = new System.Drawing.Size(150, 40);
            tmTime.TextAlign = ContentAlignment.MiddleCenter;
            tmTime.TextShowMode = TextShowMode.Auto;       
            // Runs before the return, so the caller receives a label that has already been
            // started.
            tmTime.StartTime();
            return tmTime;
        }
    }
}
