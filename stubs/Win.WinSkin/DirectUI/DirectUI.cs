// Stand-in for the third-party skin library Win.WinSkin: DirectUI, windowless controls drawn and hit-tested by their host control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Win.WinSkin.DirectUI
{
    /// <summary>无窗口控件的鼠标事件参数</summary>
    public class UIMouseEventArgs : MouseEventArgs
    {
        public UIMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
    }

    /// <summary>无窗口控件集合，Add 时设置子控件的 Parent</summary>
    public class DuiControlCollection : IEnumerable<UIBaseControl>
    {
        private readonly UIBaseControl _owner;
        private readonly List<UIBaseControl> _items = new List<UIBaseControl>();

        public DuiControlCollection(UIBaseControl owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public UIBaseControl this[int index]
        {
            get { return _items[index]; }
        }

        public void Add(UIBaseControl control)
        {
            control.Parent = _owner;
            _items.Add(control);
            _owner.Invalidate();
        }

        public IEnumerator<UIBaseControl> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>无窗口控件基类，坐标相对宿主控件</summary>
    public class UIBaseControl
    {
        private readonly DuiControlCollection _controls;

        /// <summary>鼠标进入</summary>
        public event EventHandler MouseEnter;
        /// <summary>鼠标离开</summary>
        public event EventHandler MouseLeave;
        /// <summary>鼠标单击</summary>
        public event EventHandler<UIMouseEventArgs> MouseClick;

        public UIBaseControl()
        {
            _controls = new DuiControlCollection(this);
        }

        /// <summary>宿主控件（只在根上设置）</summary>
        internal Control Host { get; set; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }

        public Rectangle Bounds
        {
            get { return new Rectangle(Location, Size); }
        }

        /// <summary>父控件</summary>
        public UIBaseControl Parent { get; internal set; }

        /// <summary>子控件</summary>
        public DuiControlCollection Controls
        {
            get { return _controls; }
        }

        /// <summary>重绘宿主控件</summary>
        public void Invalidate()
        {
            UIBaseControl root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            if (root.Host != null)
            {
                root.Host.Invalidate();
            }
        }

        /// <summary>绘制自身</summary>
        internal virtual void Paint(Graphics g, Control host)
        {
        }

        internal void RaiseMouseEnter()
        {
            if (MouseEnter != null) MouseEnter(this, EventArgs.Empty);
        }

        internal void RaiseMouseLeave()
        {
            if (MouseLeave != null) MouseLeave(this, EventArgs.Empty);
        }

        internal void RaiseMouseClick(MouseEventArgs e)
        {
            if (MouseClick != null) MouseClick(this, new UIMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
        }
    }

    /// <summary>无窗口图片按钮</summary>
    public class UIButton : UIBaseControl
    {
        private Image _normalImage;
        private bool _adaptImage;

        public UIButton()
        {
            Text = "";
            ForeColor = Color.Black;
            TextAlign = ContentAlignment.MiddleCenter;
            TextRenderMode = TextRenderingHint.SystemDefault;
            ControlState = ControlState.Normal;
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public ContentAlignment TextAlign { get; set; }
        public TextRenderingHint TextRenderMode { get; set; }
        public ControlState ControlState { get; set; }
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }

        public Image NormalImage
        {
            get { return _normalImage; }
            set { _normalImage = value; Adapt(); }
        }

        /// <summary>大小随 NormalImage</summary>
        public bool AdaptImage
        {
            get { return _adaptImage; }
            set { _adaptImage = value; Adapt(); }
        }

        private void Adapt()
        {
            if (_adaptImage && _normalImage != null)
            {
                Size = _normalImage.Size;
            }
        }

        internal override void Paint(Graphics g, Control host)
        {
            Image img = _normalImage;
            if (ControlState == ControlState.Pressed && PressedImage != null)
            {
                img = PressedImage;
            }
            else if (ControlState != ControlState.Normal && HoverImage != null)
            {
                img = HoverImage;
            }
            if (img != null)
            {
                g.DrawImage(img, Bounds);
            }
            g.TextRenderingHint = TextRenderMode;
            SkinDraw.Text(g, Text, Font != null ? Font : host.Font, ForeColor, Bounds, TextAlign, false);
        }
    }

    /// <summary>无窗口图片框</summary>
    public class UIPictureBox : UIBaseControl
    {
        public Image Image { get; set; }

        internal override void Paint(Graphics g, Control host)
        {
            if (Image != null)
            {
                g.DrawImage(Image, Bounds);
            }
        }
    }

    /// <summary>宿主控件一侧：绘制子控件，按鼠标位置派发进入/离开/单击</summary>
    internal class DuiHost
    {
        private readonly Control _host;
        private readonly UIBaseControl _root = new UIBaseControl();
        private UIBaseControl _hover;

        public DuiHost(Control host)
        {
            _host = host;
            _root.Host = host;
            host.MouseMove += delegate(object s, MouseEventArgs e) { SetHover(HitTest(e.Location)); };
            host.MouseLeave += delegate { SetHover(null); };
            host.MouseDown += delegate(object s, MouseEventArgs e) { SetState(HitTest(e.Location), ControlState.Pressed); };
            host.MouseUp += delegate(object s, MouseEventArgs e) { SetState(HitTest(e.Location), ControlState.Hover); };
            host.MouseClick += delegate(object s, MouseEventArgs e)
            {
                UIBaseControl c = HitTest(e.Location);
                if (c != null)
                {
                    c.RaiseMouseClick(e);
                    _host.Invalidate();
                }
            };
        }

        public DuiControlCollection Controls
        {
            get { return _root.Controls; }
        }

        public void Paint(Graphics g)
        {
            foreach (UIBaseControl c in _root.Controls)
            {
                c.Paint(g, _host);
            }
        }

        private UIBaseControl HitTest(Point p)
        {
            for (int i = _root.Controls.Count - 1; i >= 0; i--)
            {
                if (_root.Controls[i].Bounds.Contains(p))
                {
                    return _root.Controls[i];
                }
            }
            return null;
        }

        private void SetState(UIBaseControl c, ControlState state)
        {
            UIButton b = c as UIButton;
            if (b != null && b.ControlState != state)
            {
                b.ControlState = state;
                _host.Invalidate();
            }
        }

        private void SetHover(UIBaseControl c)
        {
            if (c == _hover)
            {
                return;
            }
            UIBaseControl old = _hover;
            _hover = c;
            if (old != null)
            {
                SetState(old, ControlState.Normal);
                old.RaiseMouseLeave();
            }
            if (c != null)
            {
                SetState(c, ControlState.Hover);
                c.RaiseMouseEnter();
            }
            _host.Invalidate();
        }
    }
}
