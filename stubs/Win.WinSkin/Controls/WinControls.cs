// Stand-in for the third-party skin library Win.WinSkin: labels, panel, picture boxes and progress bar.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Win.WinSkin.DirectUI;

namespace Win.WinSkin.Controls
{
    /// <summary>标签：文字左边距、圆角背景、承载无窗口控件</summary>
    public class WinLabel : Label
    {
        private readonly DuiHost _dui;

        public WinLabel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            _dui = new DuiHost(this);
            TextShowMode = TextShowMode.Auto;
        }

        /// <summary>文字左边距</summary>
        public int TextLeft { get; set; }

        /// <summary>文字显示方式</summary>
        public TextShowMode TextShowMode { get; set; }

        /// <summary>圆角大小</summary>
        public int Radius { get; set; }

        /// <summary>圆角样式</summary>
        public RoundStyle RoundStyle { get; set; }

        /// <summary>无窗口子控件</summary>
        public DuiControlCollection DuiControlCollection
        {
            get { return _dui.Controls; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!SkinDraw.RoundBack(this, e, BackColor, Radius, RoundStyle, InvokePaintBackground))
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            _dui.Paint(e.Graphics);
            if (SkinDraw.ShowsText(TextShowMode))
            {
                Rectangle r = new Rectangle(TextLeft, 0, Math.Max(0, Width - TextLeft), Height);
                SkinDraw.Text(e.Graphics, Text, Font, ForeColor, r, TextAlign, TextShowMode == TextShowMode.AutoEllipsis);
            }
        }
    }

    /// <summary>普通标签（艺术字样式）</summary>
    public class WinLabelNomal : Label
    {
        /// <summary>艺术字样式</summary>
        public ArtTextStyle ArtTextStyle { get; set; }
    }

    /// <summary>面板边框（只画底边）</summary>
    public class Borders
    {
        public Color BottomColor { get; set; }
        public int BottomWidth { get; set; }
    }

    /// <summary>面板：底边线、承载无窗口控件</summary>
    public class WinPanel : Panel
    {
        private readonly DuiHost _dui;
        private readonly Borders _borders = new Borders();

        public WinPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            _dui = new DuiHost(this);
        }

        /// <summary>边框</summary>
        public Borders Borders
        {
            get { return _borders; }
        }

        /// <summary>无窗口子控件</summary>
        public DuiControlCollection DuiControlCollection
        {
            get { return _dui.Controls; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _dui.Paint(e.Graphics);
            if (_borders.BottomWidth > 0)
            {
                using (SolidBrush b = new SolidBrush(_borders.BottomColor))
                {
                    e.Graphics.FillRectangle(b, 0, Height - _borders.BottomWidth, Width, _borders.BottomWidth);
                }
            }
        }
    }

    /// <summary>图片框</summary>
    public class WinPictureBox : PictureBox
    {
    }

    /// <summary>动画 GIF 框</summary>
    public class WinGifBox : Control
    {
        private Image _image;

        public WinGifBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>图片（GIF 时播放动画）</summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                Animate(false);
                _image = value;
                Animate(IsHandleCreated);
                Invalidate();
            }
        }

        /// <summary>圆角大小</summary>
        public int Radius { get; set; }

        /// <summary>圆角样式</summary>
        public RoundStyle RoundStyle { get; set; }

        private void Animate(bool start)
        {
            if (_image == null || !ImageAnimator.CanAnimate(_image))
            {
                return;
            }
            if (start)
            {
                ImageAnimator.Animate(_image, OnFrameChanged);
            }
            else
            {
                ImageAnimator.StopAnimate(_image, OnFrameChanged);
            }
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(Invalidate));
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Animate(true);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Animate(false);
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!SkinDraw.RoundBack(this, e, BackColor, Radius, RoundStyle, InvokePaintBackground))
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image != null)
            {
                ImageAnimator.UpdateFrames(_image);
                SkinDraw.Clip(e.Graphics, ClientRectangle, Radius, RoundStyle);
                e.Graphics.DrawImage(_image, ClientRectangle);
            }
        }
    }

    /// <summary>自绘进度条</summary>
    public class WinProgressBarEx : ProgressBar
    {
        public WinProgressBarEx()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            Border = Color.FromArgb(158, 158, 158);
            InnerBorder = Color.FromArgb(200, 250, 250, 250);
            TrackBack = Color.FromArgb(185, 185, 185);
            TrackFore = Color.FromArgb(15, 181, 43);
            FormatString = "{0:0.0%}";
        }

        /// <summary>外边框颜色</summary>
        public Color Border { get; set; }
        /// <summary>内边框颜色</summary>
        public Color InnerBorder { get; set; }
        /// <summary>轨道颜色</summary>
        public Color TrackBack { get; set; }
        /// <summary>进度颜色</summary>
        public Color TrackFore { get; set; }
        /// <summary>进度文字格式（{0} 为比例），空则不画</summary>
        public string FormatString { get; set; }
        /// <summary>圆角样式</summary>
        public RoundStyle RoundStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            double rate = Maximum > Minimum ? (double)(Value - Minimum) / (Maximum - Minimum) : 0;
            SkinDraw.Clip(g, r, r.Height / 2, RoundStyle);
            using (SolidBrush back = new SolidBrush(TrackBack))
            using (SolidBrush fore = new SolidBrush(TrackFore))
            {
                g.FillRectangle(back, r);
                g.FillRectangle(fore, 0, 0, (int)(r.Width * rate), r.Height);
            }
            using (Pen outer = new Pen(Border))
            using (Pen inner = new Pen(InnerBorder))
            {
                g.DrawRectangle(outer, 0, 0, r.Width - 1, r.Height - 1);
                g.DrawRectangle(inner, 1, 1, r.Width - 3, r.Height - 3);
            }
            if (!string.IsNullOrEmpty(FormatString))
            {
                SkinDraw.Text(g, string.Format(FormatString, rate), Font, ForeColor, r, ContentAlignment.MiddleCenter, false);
            }
        }
    }
}
