/*
 * Shows a help image in the main skin panel, chosen by a fixed help key. GethelpMsg maps each of
 * five known keys to an image resource, and any other key leaves the picture box without an image.
 * showHelp then clears process state, looks up "mainPanel", disposes its existing picture boxes
 * and their images, empties the panel and adds the new box. If the panel is not found, the new box
 * is never shown.
 */
using System.Linq;
using System.Windows.Forms;
using Win.Client.Common.Utilities;
using Win.Client.Resources;
using Win.WinSkin.Controls;

namespace Win.Client.Common.Business
{
    /// <summary>
    /// 帮助页面显示
    /// </summary>
    public class HelpBuss
    {
        public HelpBuss()
        {
        }

        public void GethelpMsg(string name)
        {
            WinPictureBox pictureBox = new WinPictureBox();
            if (name == "AN_SONWS1")
            {
                pictureBox.Image = HelpResource.光猫连接方法;
            }
            else if (name == "PC_SONWS2")
            {
                pictureBox.Image = HelpResource.PC机连接无线网络方法x;
            }
            else if (name == "BLAN_SONWS3")
            {
                pictureBox.Image = HelpResource.B_LAN连接方式1;
            }
            else if (name == "LAN_SONWS4")
            {
                pictureBox.Image = HelpResource.PC连接有线网络方法x;
            }
            else if (name == "DHCP_SONWS5")
            {
                pictureBox.Image = HelpResource.路由器连接方法及关闭DHCP;
            }
            // AutoSize makes the box take the dimensions of the chosen image.
            pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            showHelp(pictureBox);
        }

        private void showHelp(WinPictureBox pictureBox)
        {
            ProcessClear.Clear();
            WinPanel panelhelp = ControlHelper.FindControl(GlobalStart.SkinMain, "mainPanel") as WinPanel;
            if (panelhelp != null)
            {
                // ToArray takes a snapshot first, so disposing controls inside the loop does not
                // change the collection being enumerated.
                foreach (PictureBox old in panelhelp.Controls.OfType<PictureBox>().ToArray())
                {
                    old.Image.Dispose();
                    old.Dispose();
                }
                // This removes any remaining non-picture controls, so the panel holds only the new
                // image.
                panelhelp.Controls.Clear();
                panelhelp.Controls.Add(pictureBox);
                panelhelp.Refresh();
            }
        }
    }
}
