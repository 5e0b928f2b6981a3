// Stand-in for the third-party skin library Win.WinSkin: WinButton and WinCheckButton (image buttons).
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Win.WinSkin.Controls
{
    /// <summary>图片按钮：按状态绘制 NormalImage / HoverImage，文字按 TextShowMode 绘制</summary>
    public class WinButton : Button
    {
        private Image _normalImage;
        private bool _adaptImage;
        private bool _hover;

        public WinButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BaseColor = Color.FromArgb(51, 161, 224);
            Radius = 8;
            TextShowMode = TextShowMode.Default;
        }

        /// <summary>常态图片</summary>
        public Image NormalImage
        {
            get { return _normalImage; }
            set { _normalImage = value; Adapt(); Invalidate(); }
        }

        /// <summary>悬停图片（无则用 NormalImage）</summary>
        public Image HoverImage { get; set; }

        /// <summary>大小随图片</summary>
        public bool AdaptImage
        {
            get { return _adaptImage; }
            set { _adaptImage = value; Adapt(); }
        }

        /// <summary>无图片时的底色</summary>
        public Color BaseColor { get; set; }

        /// <summary>控件状态</summary>
        public ControlState ControlState { get; set; }

        /// <summary>圆角大小</summary>
        public int Radius { get; set; }

        /// <summary>圆角样式</summary>
        public RoundStyle RoundStyle { get; set; }

        /// <summary>文字显示方式</summary>
        public TextShowMode TextShowMode { get; set; }

        /// <summary>文字渲染方式</summary>
        public TextRenderingHint TextRenderingHint { get; set; }

        /// <summary>常态下显示的图片（子类按自身状态取）</summary>
        protected virtual Image StateImage
        {
            get { return _normalImage; }
        }

        /// <summary>AdaptImage 时大小随图片</summary>
        protected void Adapt()
        {
            Image img = StateImage;
            if (_adaptImage && img != null)
            {
                Size = img.Size;
            }
        }

        private void SetState(ControlState state)
        {
            ControlState = state;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            SetState(ControlState.Hover);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            SetState(ControlState.Normal);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            SetState(ControlState.Pressed);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            SetState(_hover ? ControlState.Hover : ControlState.Normal);
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            Image img = StateImage;
            if (ControlState != ControlState.Normal && HoverImage != null)
            {
                img = HoverImage;
            }
            System.Drawing.Drawing2D.GraphicsState st = g.Save();
            SkinDraw.Clip(g, r, Radius, RoundStyle);
            if (img != null)
            {
                g.DrawImage(img, r);
            }
            else if (BaseColor.A > 0)
            {
                using (SolidBrush b = new SolidBrush(BaseColor))
                {
                    g.FillRectangle(b, r);
                }
            }
            g.Restore(st);
            if (SkinDraw.ShowsText(TextShowMode))
            {
                g.TextRenderingHint = TextRenderingHint;
                SkinDraw.Text(g, Text, Font, ForeColor, r, ContentAlignment.MiddleCenter,
                    TextShowMode == TextShowMode.AutoEllipsis);
            }
        }
    }

    /// <summary>图片复选按钮：按 Checked 显示 CheckedNormal / UncheckedNormal</summary>
    public class WinCheckButton : WinButton
    {
        private bool _checked;
        private Image _checkedNormal;
        private Image _uncheckedNormal;

        /// <summary>选中状态改变</summary>
        public event EventHandler CheckedChanged;

        public WinCheckButton()
        {
            AdaptImage = true;
        }

        /// <summary>是否选中</summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                Adapt();
                Invalidate();
                if (CheckedChanged != null)
                {
                    CheckedChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>点击时切换选中</summary>
        public bool CheckOnClick { get; set; }

        /// <summary>选中时的图片</summary>
        public Image CheckedNormal
        {
            get { return _checkedNormal; }
            set { _checkedNormal = value; Adapt(); Invalidate(); }
        }

        /// <summary>未选中时的图片</summary>
        public Image UncheckedNormal
        {
            get { return _uncheckedNormal; }
            set { _uncheckedNormal = value; Adapt(); Invalidate(); }
        }

        protected override Image StateImage
        {
            get
            {
                Image img = _checked ? _checkedNormal : _uncheckedNormal;
                return img != null ? img : NormalImage;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (CheckOnClick)
            {
                Checked = !Checked;
            }
            base.OnClick(e);
        }
    }
}
