/*
 * Static helpers show a modal MessageBoxTimer dialog, play its question sound first and return its
 * DialogResult. Each Show overload fills in defaults (null owner, the CAP resource caption, OK
 * buttons, Info icon) and funnels into one of two core overloads. Those create the box in a using
 * block, so it is disposed once the dialog closes, and hand it to DoShowDialog, which picks the
 * thread that shows it.
 */
using System;
using System.Windows.Forms;
using Win.Client.Properties;
using Control = System.Windows.Forms.Control;

namespace Win.Client.Common.Controls
{
    public class CustomMessageBox
    {
        /// <summary>
        /// 指定显示的按钮
        /// </summary>
        public enum MsgBoxButtons
        {
            OK,
            OKCancel,
            OKNoCancel
        }

        /// <summary>
        /// 指定在消息框中显示哪些图标。
        /// </summary>
        public enum MsgBoxIcons
        {
            Good,
            Error,
            Info,
            Question,
            None
        }

        /// <summary>
        /// The private constructor stops instances from being made; every member is static.
        /// </summary>
        private CustomMessageBox()
        {
        }

        /// <summary>
        /// When the owner belongs to another thread, ShowDialog is marshalled through Invoke, which
        /// blocks until the dialog closes and returns the boxed result. Otherwise it runs on the
        /// calling thread, and a null owner shows the box without a parent.
        /// </summary>
        private static DialogResult DoShowDialog(Form owner, MessageBoxTimer box)
        {
            DialogResult ret=DialogResult.OK;
            if (owner != null && owner.InvokeRequired)
            {
                var fun = new Func<IWin32Window, DialogResult>(box.ShowDialog);
                ret=(DialogResult)owner.Invoke(fun,new object[]{owner});
            }
            else
            {
                ret=box.ShowDialog(owner);
            }
            return ret;
        }

        public static DialogResult Show(Form owner, string msg, string caption, MsgBoxButtons btns, MsgBoxIcons icon)
        {
           // A box created with no arguments is the untimed variant; the seconds overload passes
           // its count instead.
           using (MessageBoxTimer box = new MessageBoxTimer())
           {
                MessageBoxTimer.PlayQuestionSound();
                return DoShowDialog(owner, box);
            }
        }

        public static DialogResult Show(string msg, string caption, MsgBoxButtons btns, MsgBoxIcons icon)
        {
            return Show(null, msg, caption, btns, icon);
        }

        public static DialogResult Show(Form owner, string msg, string caption, MsgBoxIcons icon)
        {
            return Show(owner, msg, caption, MsgBoxButtons.OK, icon);
        }

        public static DialogResult Show(string msg, string caption, MsgBoxIcons icon)
        {
            return Show(null, msg, caption, MsgBoxButtons.OK, icon);
        }

        public static DialogResult Show(Form owner, string msg, MsgBoxButtons btns, MsgBoxIcons icon)
        {
            // The caption falls back to the CAP string resource.
            return Show(owner, msg, Properties.Resources.CAP, btns, icon);
        }

        public static DialogResult Show(string msg, MsgBoxButtons btns, MsgBoxIcons icon)
        {
            return Show(null, msg, Properties.Resources.CAP, btns, icon);
        }

        public static DialogResult Show(Form owner, string msg, string caption)
        {
            return Show(owner, msg, caption, MsgBoxIcons.Info);
        }

        public static DialogResult Show(string msg, string caption)
        {
            return Show(null, msg, caption, MsgBoxIcons.Info);
        }

        public static DialogResult Show(Form owner, string msg, MsgBoxIcons icon)
        {
            return Show(owner, msg, Properties.Resources.CAP, icon);
        }

        public static DialogResult Show(string msg, MsgBoxIcons icon)
        {
            // The cast selects the Form overload. A bare null would also fit Show(string, string,
            // MsgBoxIcons), so the call would be ambiguous.
            return Show((Form)null, msg, Properties.Resources.CAP, icon);
        }

        public static DialogResult Show(Form owner, string fmt, int seconds)
        {
           // The seconds value goes to the MessageBoxTimer constructor.
           using (MessageBoxTimer box = new MessageBoxTimer(seconds))
           {
                MessageBoxTimer.PlayQuestionSound();
                return DoShowDialog(owner, box);
            }
        }

        public static DialogResult Show(string fmt, params object[] args)
        {
            // string.Format throws on a null fmt or a placeholder index beyond args, for example
            // "{1}" with one argument. The result is shown with the Info icon and CAP caption.
            string msg = string.Format(fmt, args);
            return Show((Form)null, msg, MsgBoxIcons.Info);
        }
    }
}
