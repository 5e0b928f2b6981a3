using System.Windows.Forms;

namespace Win.Client.Common
{
    /// <summary>
    /// 控件查找
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// 按Name递归查找子控件，找不到返回null
        /// </summary>
        public static Control FindControl(this Control parent, string name)
        {
            foreach (Control control in parent.Controls)
            {
                if (control.Name == name)
                {
                    return control;
                }
                Control found = FindControl(control, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
