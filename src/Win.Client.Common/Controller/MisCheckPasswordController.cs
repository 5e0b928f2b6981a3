/*
 * Handlers for the login form's check buttons. One toggles dynamic-password mode by adding or
 * removing a MisButton under the check button's parent and setting GlobalStart.IsDynamicPwd. The
 * other copies its checked state to GlobalStart.IsSaveUser.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Win.Client.Common.Controls;
using Win.Client.Common.FormView;
using Win.WinSkin.Controls;

namespace Win.Client.Common.Controller
{
    /// <summary>
    /// 动态密码checkbutton触发事件类
    /// </summary>
    public class MisCheckPasswordController
    {
        /// <summary>
        /// 长期密码，点击显示动态密码，MIS开关有效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void WinCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            WinCheckButton btn = sender as WinCheckButton;
            if (btn == null)
            {
                return;
            }
            // The flag is the inverse of Checked: unchecking turns dynamic password on, and
            // checking turns it off.
            bool isUnCheck = !btn.Checked;
            if (isUnCheck)
            {
                GlobalStart.IsDynamicPwd = true;
                MisButton misBtn = LoginHomeMisButton.NewMisButton();
                // The new button is added to the same parent and moved to index 0 so it sits at
                // the front of the z-order.
                btn.Parent.Controls.Add(misBtn);
                //MIS按钮置顶
                btn.Parent.Controls.SetChildIndex(misBtn, 0);

                return;

            }

            else
            {
                GlobalStart.IsDynamicPwd = false;
                //检查有没有
                Control ctrol = ControlHelper.FindControl(btn.Parent, "btnmis");
                if (ctrol != null)
                {
                    btn.Parent.Controls.Remove(ctrol);
                    // Disposed right after removal because the parent no longer holds it.
                    ctrol.Dispose();
                }
                return;
            }
        }
        /// <summary>
        /// 记住密码，保存密码，点击默认设置保存密码。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void WinSaveCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            WinCheckButton btn = sender as WinCheckButton;
            GlobalStart.IsSaveUser = btn.Checked;
        }
    }
}
