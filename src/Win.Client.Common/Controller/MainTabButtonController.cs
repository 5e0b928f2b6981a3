/*
 * Styles and switches the main window's tab buttons. Hover turns a button blue, and leaving turns
 * it grey unless that button is selected. A click marks one button selected and passes its text to
 * WebBuss to get the matching address. Selection is kept as a bool in each button's Tag, which the
 * click handler writes and MouseLeave reads.
 */
using System;
using Win.WinSkin.DirectUI;
using System.Drawing;
using Win.Client.Common.Business;
using Win.WinSkin.Controls;
using Win.Client.Resources;
using Win.Client.Common.FormView;

namespace Win.Client.Common.Controller
{
    /// <summary>
    /// 切换主框体选项按钮
    /// </summary>
    public class MainTabButtonController
    {
        /// <summary>
        /// A single WebBuss is created once in the static constructor and shared by every click.
        /// </summary>
        private static readonly WebBuss _webBuss;

        static MainTabButtonController()
        {
            _webBuss = new WebBuss();
        }

        /// <summary>
        /// 鼠标悬浮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btn_MouseEnter(object sender, EventArgs e)
        {
            var btn = sender as UIButton;
            btn.ForeColor = System.Drawing.Color.FromArgb(36, 191, 240);
        }

        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Btn_MouseLeave(object sender, EventArgs e)
        {
            var btn = sender as UIButton;
            // A Tag of true marks the selected tab, which keeps the blue colour. False or a
            // non-bool Tag, such as null before any click, falls back to grey.
            if (btn.Tag is bool && (bool)btn.Tag)
            {
                btn.ForeColor = System.Drawing.Color.FromArgb(36, 191, 240);
            }
            else
            {
                btn.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            }
        }

        /// <summary>
        /// 点击事件（将其他 标记 和btn 背景重置为天蓝色） 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void UiButton_MouseClick(object sender, UIMouseEventArgs e)
        {
            var currentBtn = sender as UIButton;

            var navTotalControl = currentBtn.Parent as UIBaseControl;
            // Every child of the parent is treated as a UIButton, so the container is expected to
            // hold only buttons.
            foreach (UIButton uiBtn in navTotalControl.Controls)
            {
                if (uiBtn.Equals(currentBtn))
                {
                    continue;
                }
                uiBtn.NormalImage = ImageResource.tab_nomal;
                uiBtn.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
                uiBtn.Tag = false;
            }
            currentBtn.NormalImage = ImageResource.tab_hover;
            currentBtn.Tag = true;
            // Repaints the container so the new images and colours of all its buttons appear
            // together.
            navTotalControl.Invalidate();

            _webBuss.GetNavAddress(currentBtn.Text);
        }
    }
}
