// Stand-in for the third-party skin library Win.WinSkin: SkinMain, the borderless skinned main form.
using System.Drawing;
using System.Windows.Forms;

namespace Win.WinSkin.Forms
{
    /// <summary>无边框主窗体，以 SkinBack 为背景，可用鼠标拖动</summary>
    public class SkinMain : Form
    {
        private Point _dragStart;

        public SkinMain()
        {
            FormBorderStyle = FormBorderStyle.None;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>背景图（拉伸到整个窗体）</summary>
        public Image SkinBack
        {
            get { return BackgroundImage; }
            set
            {
                BackgroundImageLayout = ImageLayout.Stretch;
                BackgroundImage = value;
            }
        }

        /// <summary>实际显示的窗体</summary>
        public Form skin
        {
            get { return this; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                Location = new Point(Left + e.X - _dragStart.X, Top + e.Y - _dragStart.Y);
            }
        }
    }
}
