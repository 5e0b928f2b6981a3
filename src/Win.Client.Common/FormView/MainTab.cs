/*
 * Builds the white tab strip under the main window header and its four skinned tab buttons.
 * NewTabPanel creates a 798×50 panel at y=80 and adds buttons built by GetTabButton. GetTabButton
 * gives every button the same images, font and colour and wires all of them to the same static
 * mouse handlers in MainTabButtonController. Only the name, text and position differ between the
 * buttons. The caller must add the returned panel to a form.
 */
using System.Drawing;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Win.Client.Resources;
using Win.OS;
using Win.WinSkin;
using Win.WinSkin.Controls;
using Win.WinSkin.DirectUI;
using Win.Client.Common.Controller;

namespace Win.Client.Common.FormView
{
    public class MainTab
    {
        public static WinPanel NewTabPanel()
        {
            var winPanelTab = new WinPanel();
            winPanelTab.BackColor = Color.White;

            winPanelTab.Size = new Size(798, 50);
            winPanelTab.Name = "tabPanel";
            winPanelTab.Location = new Point(1, 80);

            // The four buttons start at x=80 and are spaced 180 px apart (80, 260, 440, 620), all
            // at the panel's top edge. The names given here are the only per-button identity the
            // shared handlers receive apart from the text.
            winPanelTab.DuiControlCollection.Add(GetTabButton("btnDownload", StringResource.MainDownload, new Point(80, 0)));

            winPanelTab.DuiControlCollection.Add(GetTabButton("btnRecommend", StringResource.MainQuestion, new Point(260, 0)));

            winPanelTab.DuiControlCollection.Add(GetTabButton("btnSuper", StringResource.MainSuper, new Point(440, 0)));

            winPanelTab.DuiControlCollection.Add(GetTabButton("btnOption", StringResource.MainAddress, new Point(620, 0)));

            //底线
            var bottomBorder = winPanelTab.Borders;
            // A 1 px light grey bottom border separates the tab strip from the content below it.
            bottomBorder.BottomWidth = 1;
            bottomBorder.BottomColor = Color.FromArgb(228, 228, 228);

            return winPanelTab;
        }

        private static UIButton GetTabButton(string name, string text,Point point)
        {
            var bt = new UIButton();
            bt.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            bt.TextAlign = ContentAlignment.MiddleCenter;
            bt.ControlState = ControlState.Normal;
            bt.AdaptImage = true;
            bt.Location = point;
            bt.NormalImage = ImageResource.tab_nomal;
            bt.HoverImage = ImageResource.tab_hover;
            // The pressed state reuses the hover image, so a click looks the same as a hover.
            bt.PressedImage = ImageResource.tab_hover;
            bt.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular);
            bt.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            bt.Text = text;
            bt.Name = name;

            // Each tab's enter, leave and click events go to shared static handlers.
            bt.MouseEnter += MainTabButtonController.Btn_MouseEnter;
            bt.MouseLeave += MainTabButtonController.Btn_MouseLeave;
            bt.MouseClick += MainTabButtonController.UiButton_MouseClick;

            return bt;
        }
    }
}
