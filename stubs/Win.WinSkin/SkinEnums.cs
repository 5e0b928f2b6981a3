// Stand-in for the third-party skin library Win.WinSkin: its enums and the drawing helpers shared by its controls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Win.WinSkin
{
    /// <summary>文字显示方式</summary>
    public enum TextShowMode
    {
        Clear,
        Auto,
        AutoEllipsis,
        CurveText,
        NoText,
        Img,
        None,
        Default
    }

    /// <summary>控件状态</summary>
    public enum ControlState
    {
        Normal,
        Hover,
        Pressed
    }

    /// <summary>圆角样式</summary>
    public enum RoundStyle
    {
        None,
        All,
        Top,
        Round
    }

    /// <summary>艺术字样式</summary>
    public enum ArtTextStyle
    {
        None
    }

    /// <summary>绘制辅助方法</summary>
    internal static class SkinDraw
    {
        /// <summary>是否绘制文字</summary>
        public static bool ShowsText(TextShowMode mode)
        {
            return mode != TextShowMode.NoText && mode != TextShowMode.Img && mode != TextShowMode.None;
        }

        /// <summary>按对齐方式绘制文字（ellipsis：单行，超长显示省略号）</summary>
        public static void Text(Graphics g, string text, Font font, Color color, Rectangle rect, ContentAlignment align, bool ellipsis)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            int v = (int)align;
            using (StringFormat f = new StringFormat())
            using (SolidBrush b = new SolidBrush(color))
            {
                f.Alignment = (v & 0x111) != 0 ? StringAlignment.Near : (v & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
                f.LineAlignment = v < 0x10 ? StringAlignment.Near : v < 0x100 ? StringAlignment.Center : StringAlignment.Far;
                if (ellipsis)
                {
                    f.Trimming = StringTrimming.EllipsisCharacter;
                    f.FormatFlags |= StringFormatFlags.NoWrap;
                }
                g.DrawString(text, font, b, rect, f);
            }
        }

        /// <summary>圆角路径；不需圆角时返回 null</summary>
        public static GraphicsPath RoundPath(Rectangle r, int radius, RoundStyle style)
        {
            if (style == RoundStyle.None || radius <= 0 || r.Width <= 0 || r.Height <= 0)
            {
                return null;
            }
            int d = System.Math.Min(radius * 2, System.Math.Min(r.Width, r.Height));
            bool bottom = style != RoundStyle.Top;
            GraphicsPath p = new GraphicsPath();
            p.AddArc(r.X, r.Y, d, d, 180, 90);
            p.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            if (bottom)
            {
                p.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
                p.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            }
            else
            {
                p.AddLine(r.Right, r.Bottom, r.X, r.Bottom);
            }
            p.CloseFigure();
            return p;
        }

        /// <summary>按圆角裁剪后续绘制</summary>
        public static void Clip(Graphics g, Rectangle r, int radius, RoundStyle style)
        {
            using (GraphicsPath p = RoundPath(r, radius, style))
            {
                if (p != null)
                {
                    g.SetClip(p, CombineMode.Intersect);
                }
            }
        }

        /// <summary>
        /// 圆角背景：先画父控件背景（paintParent 即宿主的 InvokePaintBackground），再在圆角内填充底色；不需圆角时返回 false
        /// </summary>
        public static bool RoundBack(Control c, PaintEventArgs e, Color back, int radius, RoundStyle style, Action<Control, PaintEventArgs> paintParent)
        {
            using (GraphicsPath p = RoundPath(c.ClientRectangle, radius, style))
            {
                if (p == null || c.Parent == null)
                {
                    return false;
                }
                Graphics g = e.Graphics;
                GraphicsState st = g.Save();
                g.TranslateTransform(-c.Left, -c.Top);
                paintParent(c.Parent, new PaintEventArgs(g, c.Bounds));
                g.Restore(st);
                using (SolidBrush b = new SolidBrush(back))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillPath(b, p);
                }
                return true;
            }
        }
    }
}
