/*
 * Shows a fixed-size skinned window with two image buttons, both of which end the whole process,
 * and a single message line along the bottom. The constructor places the buttons and sets the
 * background, icon and size. AddError can be called any number of times: the first call creates
 * the message label, and later calls only replace its text.
 */
using Win.Client.Resources;
using Win.WinSkin;
using Win.WinSkin.Controls;
using Win.WinSkin.DirectUI;
using Win.WinSkin.Forms;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Win.Client.Common.Controls
{
    public class MainOnlyForm : SkinMain
    {
        public MainOnlyForm()
        {
            WinButton btnClose = new WinButton
            {
                TextShowMode = TextShowMode.None,
                BackColor = Color.Transparent,
                BaseColor = Color.Transparent,
                ControlState = ControlState.Normal,
                AdaptImage = true,
                Location = new Point(530, 5),
                HoverImage = ImageResource.message_close_hover,
                Name = "btnClose",
                NormalImage = ImageResource.message_close_nomal,
            };
            // Kill ends the process at once, so form closing events and any other cleanup do not
            // run.
            btnClose.Click += (sender, args) =>
            {
                Process.GetCurrentProcess().Kill();
            };
            WinButton btnOk = new WinButton
            {
                TextShowMode = TextShowMode.None,
                BackColor = Color.Transparent,
                BaseColor = Color.Transparent,
                ControlState = ControlState.Normal,
                AdaptImage = true,
                Location = new Point(160, 255),
                Name = "btnOk",
                NormalImage = ImageResource.message_btn,
            };
            // This button does the same as the close button, so neither one closes just this form.
            btnOk.Click += (sender, args) =>
            {
                Process.GetCurrentProcess().Kill();
            };
            this.Controls.Add(btnClose);
            this.Controls.Add(btnOk);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.SkinBack = ImageResource.message_back;
            this.Icon = ImageResource.logo;
            this.Text = "Win.Common";
            this.Size = new Size(562, 400);
        }
        public void AddError(string message)
        {
            // Looking the label up by name lets repeated calls reuse one label instead of stacking
            // new ones. If the found control is not a WinLabel, the cast yields null and a second
            // label is added.
            WinLabel lbError = ControlHelper.FindControl(this, "lbMessage") as WinLabel;
            if (lbError == null)
            {
                lbError = new WinLabel();
                lbError.Name = "lbMessage";
                lbError.BackColor = Color.FromArgb(255, 254, 185);
                lbError.TextAlign = ContentAlignment.MiddleLeft;
                lbError.ForeColor = Color.FromArgb(175, 120, 15);
                // A TextLeft of 40 keeps the text clear of the 17-pixel icon placed at x 20, which
                // ends at x 37.
                lbError.TextLeft = 40;
                UIPictureBox imageError = new UIPictureBox
                {
                    Image = ImageResource.警告符号,
                    Size = new Size(17, 17),
                    Location = new Point(20, 8),
                };
                lbError.DuiControlCollection.Add(imageError);
                lbError.Font = new Font("微软雅黑", 11F, FontStyle.Regular);
                lbError.TextShowMode = TextShowMode.AutoEllipsis;
                lbError.Size = new Size(620, 35);
                // The form is 400 high, so y 364 plus a height of 35 puts the label against the
                // bottom edge.
                lbError.Location = new Point(1, 364);
                lbError.Text = message;
                this.Controls.Add(lbError);
            }
            else
            {
                lbError.Text = message;
            }
        }
    }
}
