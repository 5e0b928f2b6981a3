// Stand-in for the third-party skin library Win.WinSkin: WinAlphaWaterTextBoxEx, a text box with a watermark.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Win.WinSkin.Controls
{
    /// <summary>
    /// 带水印的输入框：为空且无焦点时显示 WaterText（水印只是一个子标签，不进入 Text）
    /// </summary>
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

        /// <summary>背景不透明度（0 为透出父控件底色）</summary>
        public int BackAlpha
        {
            get { return _backAlpha; }
            set { _backAlpha = value; ApplyAlpha(); }
        }

        private void ApplyAlpha()
        {
            if (_backAlpha < 255 && Parent != null)
            {
                Color p = Parent.BackColor;
                int a = _backAlpha;
                BackColor = Color.FromArgb((p.R * (255 - a) + 255 * a) / 255, (p.G * (255 - a) + 255 * a) / 255, (p.B * (255 - a) + 255 * a) / 255);
            }
            _water.BackColor = BackColor;
        }

        private void LayoutWater()
        {
            _water.Bounds = ClientRectangle;
            _water.Visible = TextLength == 0 && !Focused;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ApplyAlpha();
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            ApplyAlpha();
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
