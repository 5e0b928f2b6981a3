/*
 * Styles a group of help tab buttons and loads help for the clicked one; each button's Tag holds a
 * bool selection flag that the click handler writes and the leave handler reads.
 */
#region

using System;
using System.Drawing;
using Win.Client.Common.Business;
using Win.Client.Resources;
using Win.WinSkin.DirectUI;

#endregion

namespace Win.Client.Common.Controller
{
    public class HelpTabButtonController
    {
        private static readonly HelpBuss helpBuss = new HelpBuss();

        public static void Btn_MouseEnter(object sender, EventArgs e)
        {
            var btn = sender as UIButton;
            btn.ForeColor = Color.FromArgb(36, 191, 240);
        }

        public static void Btn_MouseLeave(object sender, EventArgs e)
        {
            var btn = sender as UIButton;

            // A Tag that is not a bool, such as an unset one, counts as unselected.
            bool selected = btn.Tag is bool ? (bool)btn.Tag : false;
            if (selected)
                btn.ForeColor = Color.FromArgb(36, 191, 240);
            else
                btn.ForeColor = Color.FromArgb(85, 85, 85);
        }

        public static void UiButton_MouseClick(object sender, UIMouseEventArgs e)
        {
            //取得事件源
            var btn = sender as UIButton;
            if (btn == null) return;

            // 取得当前面板 
            //取得该面板的所有组件集合.
            //对比集合中的哪个按钮是当前按的按钮,将其他按钮恢复为普通状态
            var panel = btn.Parent as UIBaseControl;

            // Resets every sibling so only the clicked tab stays marked selected.
            foreach (UIButton b in panel.Controls)
            {
                if (!b.Equals(btn))
                {
                    b.NormalImage = ImageResource.tab_nomal;
                    b.ForeColor = Color.FromArgb(85, 85, 85);
                    b.Tag = false;
                }
            }
            // Text color is not set here; it keeps the hover tint from MouseEnter, which
            // MouseLeave then preserves because Tag is true.
            btn.NormalImage = ImageResource.tab_hover;
            btn.Tag = true;
            panel.Invalidate();

            // 加载帮助内容
            helpBuss.GethelpMsg(btn.Name);
        }
    }
}
