/*
 * Builds the white, scrollable main area of the help window, placed under the tab bar, which holds
 * a single picture taken from the help resources.
 */
using System.Drawing;
using System.Windows.Forms;
using Win.WinSkin.Controls;
using Win.Client.Resources;

namespace Win.Client.Common.FormView
{
    /// <summary>
    /// 帮助主内容面板
    /// </summary> 
    public class HelpMainPanel
    {
        public static WinPanel NewHelpPanel()
        {
            // Y 130 is the tab panel's y 80 plus its height 50, so this area begins right below
            // the tabs.
            WinPanel main = new WinPanel() {
                Name = "mainPanel",
                AllowDrop = false,
                Size = new System.Drawing.Size(798, 469),
                Location = new System.Drawing.Point(1, 130),
                BackColor = System.Drawing.Color.White,
                AutoScroll = true
            };

            //图片
            WinPictureBox pic = new WinPictureBox()
            {
                Image = HelpResource.PC连接有线网络方法x,
                SizeMode = PictureBoxSizeMode.AutoSize,
            };
            main.Controls.Add(pic);


            return main;
        }
    }
}
