// Stand-in for the third-party skin library Win.WinSkin: WinAlphaWaterTextBoxEx, a text box with a watermark.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Win.WinSkin.Controls
{
    /// <summary>带水印的输入框：为空且无焦点时显示 WaterText（水印只是一个子标签，不进入 Text）</summary>
    public class WinAlphaWaterTextBoxEx : TextBox
    {
        private readonly Label _water = new Label();
        private int _backAlpha = 255;

        public WinAlphaWaterTextBoxEx()
        {
            _water.AutoSize = false;
            _water.TextAlign = ContentAlignment.TopLeft;
            _water.Cursor = Cursors.IBeam;
            _water.ForeColor = Color.Gray;
            _water.Click += delegate { Focus(); };
            Controls.Add(_water);
        }

        /// <summary>水印文字</summary>
        public string WaterText
        {
            get { return _water.Text; }
            set { _water.Text = value; }
        }

        /// <summary>水印颜色</summary>
        public Color WaterWaterColor
        {
            get { return _water.ForeColor; }
            set { _water.ForeColor = value; }
        }

        /// <summary>水印字体</summary>
        public Font WaterWaterFont
        {
            get { return _water.Font; }
            set { _water.Font = value; }
        }

        /// <summary>文字左边距（Mono 的 TextBox 没有左边距，只记下；水印与输入文字同位）</summary>
        public int TextLeft { get; set; }

        /// <summary>自身白底的不透明度（0 为全透，露出 BackgroundImage 与父控件底色）</summary>
        public int BackAlpha
        {
            get { return _backAlpha; }
            set { _backAlpha = value; ApplyBack(); }
        }

        /// <summary>
        /// Mono 的 TextBox 只会画纯色底：把“父控件底色 + 背景图中心色 + 自身白底”合成出的颜色作为 BackColor
        /// </summary>
        private void ApplyBack()
        {
            if (_backAlpha < 255 && Parent != null)
            {
                Color c = Parent.BackColor;
                Bitmap bmp = BackgroundImage as Bitmap;
                if (bmp != null)
                {
                    Color px = bmp.GetPixel(bmp.Width / 2, bmp.Height / 2);
                    c = Blend(c, px, px.A);
                }
                BackColor = Blend(c, Color.White, _backAlpha);
            }
            _water.BackColor = BackColor;
        }

        private static Color Blend(Color under, Color over, int alpha)
        {
            return Color.FromArgb((under.R * (255 - alpha) + over.R * alpha) / 255,
                (under.G * (255 - alpha) + over.G * alpha) / 255, (under.B * (255 - alpha) + over.B * alpha) / 255);
        }

        private void LayoutWater()
        {
            _water.Bounds = ClientRectangle;
            _water.Visible = TextLength == 0 && !Focused;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ApplyBack();
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            ApplyBack();
        }

        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            base.OnBackgroundImageChanged(e);
            ApplyBack();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _water.BackColor = BackColor;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutWater();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            LayoutWater();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            LayoutWater();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            LayoutWater();
        }
    }
}
