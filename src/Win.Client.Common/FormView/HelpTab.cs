/*
 * Builds the help window's top tab bar. It is a white 798-by-50 strip at y 80 with a thin grey
 * bottom border and five lightweight buttons that share one style. Each button is added to the
 * panel's DuiControlCollection rather than Controls and wired to the hover, leave and click
 * handlers in HelpTabButtonController.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Win.Client.Common.Controller;
using Win.Client.Resources;
using Win.WinSkin;
using Win.WinSkin.Controls;
using Win.WinSkin.DirectUI;

namespace Win.Client.Common.FormView
{
    /// <summary>
    /// 顶部Tab导航面板
    /// </summary> 
    public class HelpTab
    {
        public static WinPanel NewTabPanel() 
        {
            WinPanel nav = new WinPanel()
            {
                Name = "tabPanel",
                Size = new System.Drawing.Size(798, 50),
                Location = new System.Drawing.Point(1, 80),
                BackColor = System.Drawing.Color.White,
            };
            // The one-pixel grey line separates the tabs from the main panel that starts at y 130.
            nav.Borders.BottomColor = System.Drawing.Color.FromArgb(228, 228, 228);
            nav.Borders.BottomWidth = 1;
            
            // Buttons are spaced 150 pixels apart at x 50, 200, 350, 500 and 650, all at y 0. Each
            // gets its own Name, while its label comes from StringResource.
            nav.DuiControlCollection.Add(CreateTabButton("LAN_SONWS4", Win.Client.Resources.StringResource.HelpPcInternet, new Point(50, 0)));
            nav.DuiControlCollection.Add(CreateTabButton("PC_SONWS2", Win.Client.Resources.StringResource.HelpPcWifi, new Point(200, 0)));
            nav.DuiControlCollection.Add(CreateTabButton("DHCP_SONWS5", Win.Client.Resources.StringResource.HelpDhcp, new Point(350, 0)));
            nav.DuiControlCollection.Add(CreateTabButton("AN_SONWS1", Win.Client.Resources.StringResource.HelpMao, new Point(500, 0)));
            nav.DuiControlCollection.Add(CreateTabButton("BLAN_SONWS3", Win.Client.Resources.StringResource.HelpLan, new Point(650, 0)));

            return nav;
        }

        /// <summary>
        /// 创建带样式的按钮
        /// </summary>
        private static UIButton CreateTabButton(string name, string text, Point location)
        {
            // Pressed and hover states use the same tab_hover image, so a pressed tab looks like a
            // hovered one. Normal uses tab_nomal.
            UIButton btn = new UIButton()
            {
                TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit,
                TextAlign = ContentAlignment.MiddleCenter,
                ControlState = ControlState.Normal,       // 按钮控件的状态
                AdaptImage = true,                          // 自动适应背景图片
                Location=location,
                NormalImage=Win.Client.Resources.ImageResource.tab_nomal,
                HoverImage=Win.Client.Resources.ImageResource.tab_hover,
                PressedImage=Win.Client.Resources.ImageResource.tab_hover,
                Font=new Font("微软雅黑",12,FontStyle.Regular),
                ForeColor=Color.FromArgb(85,85,85),
                Text=text,
                Name=name,
            };
            // Every button shares these static handlers, so the handlers have only the sender and
            // event args to tell the tabs apart.
            btn.MouseEnter += new EventHandler(Win.Client.Common.Controller.HelpTabButtonController.Btn_MouseEnter);
            btn.MouseLeave += new EventHandler(Win.Client.Common.Controller.HelpTabButtonController.Btn_MouseLeave);
            btn.MouseClick += new EventHandler<UIMouseEventArgs>(Win.Client.Common.Controller.HelpTabButtonController.UiButton_MouseClick);
            return btn;
        }
    }
}
