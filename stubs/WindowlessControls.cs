// Stand-in for the outside library WindowlessControls (and WindowlessControls.CommonControls),
// which can't be had: a small working replacement with only the members the program calls.
// One real Windows Forms control, VerticalStackPanelHost, lays out, paints and hit-tests the
// windowless elements (panels, images, image buttons) below it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WindowlessControls
{
    public enum Stretch
    {
        None,
        Fill,
        Uniform
    }

    public enum HorizontalAlignment
    {
        Stretch,
        Left,
        Center,
        Right
    }

    public enum VerticalAlignment
    {
        Stretch,
        Top,
        Center,
        Bottom
    }

    public class WindowlessMouseEventArgs : EventArgs
    {
        public WindowlessMouseEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
    }

    public delegate void WindowlessMouseEvent(WindowlessControlHost sender, WindowlessMouseEventArgs e);

    /// <summary>
    /// An image file loaded into memory.
    /// </summary>
    public class PlatformBitmap : IDisposable
    {
        public Bitmap Bitmap { get; private set; }

        /// <summary>
        /// Reads through a file stream, so that MONO_IOMAP maps a path with backslashes.
        /// </summary>
        public static PlatformBitmap From(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            using (Bitmap loaded = new Bitmap(stream))
            {
                return new PlatformBitmap { Bitmap = new Bitmap(loaded) };
            }
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }

    /// <summary>
    /// A windowless element: it is placed inside the area its parent gives it and paints itself
    /// through the host control.
    /// </summary>
    public class WindowlessControlHost
    {
        internal WindowlessControlHost Container;
        internal VerticalStackPanelHost RootHost;
        internal Rectangle Bounds;

        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        internal VerticalStackPanelHost Host
        {
            get { return Container != null ? Container.Host : RootHost; }
        }

        /// <summary>
        /// The size the element wants inside the available size.
        /// </summary>
        internal virtual Size Measure(Size available)
        {
            return available;
        }

        internal virtual void Arrange(Rectangle slot)
        {
            Size want = Measure(slot.Size);
            Bounds = Place(slot, want);
        }

        internal Rectangle Place(Rectangle slot, Size want)
        {
            int width = Math.Min(want.Width, slot.Width);
            int height = Math.Min(want.Height, slot.Height);
            int x = slot.X;
            int y = slot.Y;
            if (HorizontalAlignment == HorizontalAlignment.Stretch)
                width = slot.Width;
            else if (HorizontalAlignment == HorizontalAlignment.Center)
                x += (slot.Width - width) / 2;
            else if (HorizontalAlignment == HorizontalAlignment.Right)
                x += slot.Width - width;
            if (VerticalAlignment == VerticalAlignment.Stretch)
                height = slot.Height;
            else if (VerticalAlignment == VerticalAlignment.Center)
                y += (slot.Height - height) / 2;
            else if (VerticalAlignment == VerticalAlignment.Bottom)
                y += slot.Height - height;
            return new Rectangle(x, y, width, height);
        }

        internal virtual void Paint(Graphics g)
        {
        }

        /// <summary>
        /// The element under the point that takes mouse input, or null.
        /// </summary>
        internal virtual WindowlessControlHost HitTest(Point p)
        {
            return null;
        }

        public void Remeasure()
        {
            if (Host != null)
                Host.RequestLayout();
        }

        public void InitializeControls()
        {
            Remeasure();
        }

        public void Invalidate()
        {
            if (Host != null)
                Host.Invalidate(Bounds);
        }
    }

    public class WindowlessControlCollection
    {
        private readonly WindowlessControlHost _owner;
        internal readonly List<WindowlessControlHost> Items = new List<WindowlessControlHost>();

        internal WindowlessControlCollection(WindowlessControlHost owner)
        {
            _owner = owner;
        }

        public void Add(WindowlessControlHost control)
        {
            control.Container = _owner;
            Items.Add(control);
            _owner.Remeasure();
        }

        public void Clear()
        {
            foreach (WindowlessControlHost control in Items)
                control.Container = null;
            Items.Clear();
            _owner.Remeasure();
        }
    }

    /// <summary>
    /// Base of the panels: paints its children in the order added and hit-tests the last first.
    /// </summary>
    public abstract class WindowlessPanel : WindowlessControlHost
    {
        protected WindowlessPanel()
        {
            Controls = new WindowlessControlCollection(this);
        }

        public WindowlessControlCollection Controls { get; private set; }

        internal override void Paint(Graphics g)
        {
            foreach (WindowlessControlHost control in Controls.Items)
                control.Paint(g);
        }

        internal override WindowlessControlHost HitTest(Point p)
        {
            for (int i = Controls.Items.Count - 1; i >= 0; i--)
            {
                WindowlessControlHost hit = Controls.Items[i].HitTest(p);
                if (hit != null)
                    return hit;
            }
            return null;
        }
    }

    /// <summary>
    /// Stacks its children top-down, each at its own height; the last one takes what is left.
    /// </summary>
    public class StackPanel : WindowlessPanel
    {
        internal override void Arrange(Rectangle slot)
        {
            Bounds = slot;
            int top = slot.Top;
            for (int i = 0; i < Controls.Items.Count; i++)
            {
                WindowlessControlHost control = Controls.Items[i];
                int height = slot.Bottom - top;
                if (i < Controls.Items.Count - 1)
                    height = Math.Min(height, control.Measure(new Size(slot.Width, height)).Height);
                control.Arrange(new Rectangle(slot.Left, top, slot.Width, height));
                top += height;
            }
        }
    }

    /// <summary>
    /// Gives every child its whole area; the first added lies at the back.
    /// </summary>
    public class OverlayPanel : WindowlessPanel
    {
        internal override void Arrange(Rectangle slot)
        {
            Bounds = slot;
            foreach (WindowlessControlHost control in Controls.Items)
                control.Arrange(slot);
        }
    }

    public class WindowlessImage : WindowlessControlHost
    {
        private readonly PlatformBitmap _bitmap;

        public WindowlessImage(PlatformBitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public Stretch Stretch { get; set; }

        internal override Size Measure(Size available)
        {
            Size size = _bitmap.Bitmap.Size;
            if (Stretch == Stretch.Fill)
                return available;
            if (Stretch == Stretch.Uniform)
            {
                float scale = Math.Min((float)available.Width / size.Width, (float)available.Height / size.Height);
                return new Size((int)(size.Width * scale), (int)(size.Height * scale));
            }
            return size;
        }

        internal override void Paint(Graphics g)
        {
            g.DrawImage(_bitmap.Bitmap, Bounds);
        }
    }

    /// <summary>
    /// The control that hosts the windowless elements; its Control is the root StackPanel.
    /// </summary>
    public class VerticalStackPanelHost : System.Windows.Forms.Control
    {
        private bool _layoutNeeded = true;
        private CommonControls.ImageButton _pressed;

        public VerticalStackPanelHost()
        {
            Control = new StackPanel();
            Control.RootHost = this;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public StackPanel Control { get; private set; }

        internal void RequestLayout()
        {
            _layoutNeeded = true;
            Invalidate();
        }

        private void LayoutElements()
        {
            if (_layoutNeeded)
            {
                _layoutNeeded = false;
                Control.Arrange(ClientRectangle);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RequestLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            LayoutElements();
            e.Graphics.Clear(BackColor);
            Control.Paint(e.Graphics);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            LayoutElements();
            _pressed = Control.HitTest(e.Location) as CommonControls.ImageButton;
            if (_pressed != null)
            {
                _pressed.IsPressed = true;
                _pressed.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            CommonControls.ImageButton button = _pressed;
            _pressed = null;
            if (button == null)
                return;
            button.IsPressed = false;
            button.Invalidate();
            if (button.Bounds.Contains(e.Location))
                button.RaiseClick(new WindowlessMouseEventArgs(e.X - button.Bounds.X, e.Y - button.Bounds.Y));
        }
    }
}

namespace WindowlessControls.CommonControls
{
    /// <summary>
    /// A button as big as its bitmap; it draws the pressed bitmap while the mouse is down on it.
    /// </summary>
    public class ImageButton : WindowlessControlHost, IDisposable
    {
        private readonly PlatformBitmap _bitmap;
        private readonly PlatformBitmap _pressedBitmap;
        internal bool IsPressed;

        public ImageButton(PlatformBitmap bitmap, Stretch stretch)
            : this(bitmap, stretch, null, null)
        {
        }

        public ImageButton(PlatformBitmap bitmap, Stretch stretch, PlatformBitmap focusedBitmap, PlatformBitmap pressedBitmap)
        {
            _bitmap = bitmap;
            _pressedBitmap = pressedBitmap;
            VerticalAlignment = VerticalAlignment.Top;
            Text = "";
            Font = System.Windows.Forms.Control.DefaultFont;
            ForeColor = Color.Black;
        }

        public event WindowlessMouseEvent WindowlessClick;

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }

        /// <summary>
        /// Filled behind the image; Transparent draws nothing, and unset takes the host's colour.
        /// </summary>
        public Color BackColor { get; set; }

        public Size ClientSize
        {
            get { return Bounds.Size; }
        }

        public int Width
        {
            get { return Bounds.Width; }
        }

        internal override Size Measure(Size available)
        {
            return _bitmap.Bitmap.Size;
        }

        internal override void Arrange(Rectangle slot)
        {
            Size size = Measure(slot.Size);
            Bounds = new Rectangle(Place(slot, size).Location, size);
        }

        internal override WindowlessControlHost HitTest(Point p)
        {
            return Bounds.Contains(p) ? this : null;
        }

        internal override void Paint(Graphics g)
        {
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.TranslateTransform(Bounds.X, Bounds.Y);
            g.SetClip(new Rectangle(Point.Empty, Bounds.Size));
            OnPaint(new PaintEventArgs(g, new Rectangle(Point.Empty, Bounds.Size)));
            g.Restore(state);
        }

        protected virtual void OnPaint(PaintEventArgs e)
        {
            Color back = BackColor.IsEmpty && Host != null ? Host.BackColor : BackColor;
            if (back.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
            PlatformBitmap image = IsPressed && _pressedBitmap != null ? _pressedBitmap : _bitmap;
            e.Graphics.DrawImage(image.Bitmap, 0, 0, image.Bitmap.Width, image.Bitmap.Height);
        }

        internal void RaiseClick(WindowlessMouseEventArgs e)
        {
            if (WindowlessClick != null)
                WindowlessClick(this, e);
        }

        public void Dispose()
        {
            WindowlessClick = null;
        }
    }
}
