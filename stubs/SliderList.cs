// Stand-in for the outside list control library ARBOControls.PPC.SliderList, which can't be
// had: a small working replacement with only the members the program calls. The list draws its
// rows one under the other, scrolls them by drag and mouse wheel, and hands taps to the row hit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ARBOControls.PPC.SliderList
{
    public delegate void ItemChecked(IItem Item, bool Checked);

    public delegate void ItemFocused(IItem Item);

    public delegate void ThumbnailClicked(IItem Item);

    /// <summary>
    /// A row of a SliderList.
    /// </summary>
    public interface IItem
    {
        int Height { get; }
    }

    public class SliderList : Control
    {
        private const int DragThreshold = 8;
        private const int WheelStep = 40;

        private readonly List<IItem> _items = new List<IItem>();
        private int _offset;
        private int _updating;
        private bool _mouseDown;
        private bool _dragging;
        private int _downY;
        private int _downOffset;
        internal TextItem FocusedItem;

        public SliderList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            IndicatorColor = Color.Yellow;
        }

        /// <summary>
        /// Raised when a row is tapped, before the row itself acts on the tap.
        /// </summary>
        public event ItemFocused OnItemFocused;

        /// <summary>
        /// The top-level rows in order; the rows of a group are in its SubItems.
        /// </summary>
        public List<IItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Colour of the marker drawn beside the focused row.
        /// </summary>
        public Color IndicatorColor { get; set; }

        /// <summary>
        /// The first row shown at the top.
        /// </summary>
        public int TopIndex
        {
            get
            {
                int top = 0;
                int index = 0;
                foreach (TextItem row in Rows(true))
                {
                    if (top + row.Height > _offset)
                        return index;
                    top += row.Height;
                    index++;
                }
                return 0;
            }
            set
            {
                _offset = Rows(true).Take(value).Sum(row => row.Height);
                Repaint();
            }
        }

        public void AddItem(IItem item)
        {
            _items.Add(item);
            Repaint();
        }

        public void Clear()
        {
            _items.Clear();
            _offset = 0;
            FocusedItem = null;
            Repaint();
        }

        /// <summary>
        /// No repaint happens until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            if (_updating > 0)
                _updating--;
            Repaint();
        }

        internal void Repaint()
        {
            if (_updating > 0)
                return;
            int total = Rows(true).Sum(row => row.Height);
            _offset = Math.Max(0, Math.Min(_offset, total - ClientSize.Height));
            Invalidate();
        }

        /// <summary>
        /// The rows top to bottom: every top-level row followed by the rows of its group, those of
        /// a collapsed group only when visibleOnly is false.
        /// </summary>
        internal IEnumerable<TextItem> Rows(bool visibleOnly)
        {
            foreach (TextItem item in _items)
            {
                yield return item;
                GroupItem group = item as GroupItem;
                if (group != null && (group.Expanded || !visibleOnly))
                {
                    foreach (TextItem sub in group.SubItems)
                        yield return sub;
                }
            }
        }

        /// <summary>
        /// Checks the given radio row and unchecks every other radio row of the list.
        /// </summary>
        internal void CheckRadio(RadioItem item)
        {
            foreach (TextItem row in Rows(false))
            {
                RadioItem radio = row as RadioItem;
                if (radio != null)
                    radio.Checked = radio == item;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Repaint();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            int top = -_offset;
            foreach (TextItem row in Rows(true))
            {
                if (top + row.Height > 0 && top < ClientSize.Height)
                {
                    row.Paint(e.Graphics, top, ClientSize.Width);
                    if (row == FocusedItem)
                    {
                        using (SolidBrush brush = new SolidBrush(IndicatorColor))
                            e.Graphics.FillRectangle(brush, 0, top, 4, row.Height);
                    }
                }
                top += row.Height;
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _mouseDown = true;
            _dragging = false;
            _downY = e.Y;
            _downOffset = _offset;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_mouseDown)
                return;
            if (Math.Abs(e.Y - _downY) > DragThreshold)
                _dragging = true;
            if (_dragging)
            {
                _offset = _downOffset - (e.Y - _downY);
                Repaint();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool tap = _mouseDown && !_dragging;
            _mouseDown = false;
            if (tap)
                Tap(e.X, e.Y);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            _offset -= e.Delta / 120 * WheelStep;
            Repaint();
        }

        private void Tap(int x, int y)
        {
            int top = -_offset;
            foreach (TextItem row in Rows(true))
            {
                if (y >= top && y < top + row.Height)
                {
                    if (!row.Enabled)
                        return;
                    FocusedItem = row;
                    Invalidate();
                    if (OnItemFocused != null)
                        OnItemFocused(row);
                    // A handler may have closed the form and disposed the list.
                    if (!IsDisposed)
                        row.Tap(x, ClientSize.Width);
                    return;
                }
                top += row.Height;
            }
        }
    }

    /// <summary>
    /// The base row: its background stretched over the row, an icon, and its text.
    /// </summary>
    public class TextItem : IItem
    {
        protected const int Margin = 4;

        protected SliderList list;
        protected int height;
        protected Rectangle textRect;
        private Bitmap _background;

        public TextItem(SliderList SL)
        {
            list = SL;
            Text = "";
            TextColor = Color.Black;
            Enabled = true;
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }

        /// <summary>
        /// Drawn above Text when set (the headline rows).
        /// </summary>
        public string HeadlineText { get; set; }
        public Font HeadlineFont { get; set; }
        public Color HeadlineColor { get; set; }

        /// <summary>
        /// A row that is not enabled ignores taps.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Whether the row carries the focus marker.
        /// </summary>
        public bool Selected
        {
            get { return list.FocusedItem == this; }
            set
            {
                if (value)
                    list.FocusedItem = this;
                else if (list.FocusedItem == this)
                    list.FocusedItem = null;
                list.Repaint();
            }
        }

        /// <summary>
        /// Also gives the row its height, unless a height was set before.
        /// </summary>
        public Bitmap Background
        {
            get { return _background; }
            set
            {
                _background = value;
                if (height == 0 && value != null)
                    height = value.Height;
            }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        internal virtual Bitmap Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Width kept free at the right of the text.
        /// </summary>
        internal virtual int RightSpace
        {
            get { return Margin; }
        }

        /// <summary>
        /// Acts on a tap at x, measured from the left of the row.
        /// </summary>
        internal virtual void Tap(int x, int width)
        {
        }

        public virtual void Paint(Graphics g, int Top, int Width)
        {
            if (_background != null)
                g.DrawImage(_background, new Rectangle(0, Top, Width, height));
            int left = Margin;
            Bitmap icon = Icon;
            if (icon != null)
            {
                g.DrawImage(icon, left, Top + (height - icon.Height) / 2, icon.Width, icon.Height);
                left += icon.Width + Margin;
            }
            Rectangle rect = textRect.IsEmpty ? new Rectangle(left, Top, Width - left - RightSpace, height) : textRect;
            Font font = Font ?? list.Font;
            if (HeadlineText != null)
            {
                Rectangle top = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height / 2);
                DrawText(g, HeadlineText, HeadlineFont ?? font, HeadlineColor, top);
                rect = new Rectangle(rect.X, top.Bottom, rect.Width, rect.Height - top.Height);
            }
            DrawText(g, Text, font, TextColor, rect);
        }

        private static void DrawText(Graphics g, string text, Font font, Color color, Rectangle rect)
        {
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(color))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(text, font, brush, rect, format);
            }
        }
    }

    /// <summary>
    /// A header row whose rows show under it; it starts expanded, and a tap collapses or expands it.
    /// </summary>
    public class GroupItem : TextItem
    {
        internal bool Expanded = true;

        public GroupItem(SliderList sl, List<IItem> parentItems)
            : base(sl)
        {
            SubItems = new List<IItem>();
        }

        public Bitmap IconExpanded { get; set; }
        public Bitmap IconCollapsed { get; set; }
        public List<IItem> SubItems { get; private set; }

        public void AddSubItem(IItem item)
        {
            SubItems.Add(item);
            list.Repaint();
        }

        internal override Bitmap Icon
        {
            get { return Expanded ? IconExpanded : IconCollapsed; }
        }

        internal override void Tap(int x, int width)
        {
            Expanded = !Expanded;
            list.Repaint();
        }
    }

    /// <summary>
    /// A row with a check box. A tap on the icon, or anywhere when CheckOnCompleteItem is set,
    /// toggles it and raises OnItemChecked; setting Checked in code raises nothing.
    /// </summary>
    public class CheckItem : TextItem
    {
        private bool _checked;

        public CheckItem(SliderList sl)
            : base(sl)
        {
        }

        public event ItemChecked OnItemChecked;

        public Bitmap IconChecked { get; set; }
        public Bitmap IconUnchecked { get; set; }
        public bool CheckOnCompleteItem { get; set; }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                list.Repaint();
            }
        }

        internal override Bitmap Icon
        {
            get { return _checked ? IconChecked : IconUnchecked; }
        }

        internal override void Tap(int x, int width)
        {
            Bitmap icon = Icon;
            if (CheckOnCompleteItem || (icon != null && x < icon.Width + 2 * Margin))
            {
                Checked = !_checked;
                RaiseChecked(_checked);
            }
        }

        internal void RaiseChecked(bool value)
        {
            if (OnItemChecked != null)
                OnItemChecked(this, value);
        }
    }

    /// <summary>
    /// A tap checks the row, unchecks the other radio rows of the list and raises
    /// OnItemChecked(row, true).
    /// </summary>
    public class RadioItem : CheckItem
    {
        public RadioItem(SliderList sl)
            : base(sl)
        {
        }

        internal override void Tap(int x, int width)
        {
            list.CheckRadio(this);
            RaiseChecked(true);
        }
    }

    public class HeadlineRadioItem : RadioItem
    {
        public HeadlineRadioItem(SliderList sl)
            : base(sl)
        {
        }
    }

    /// <summary>
    /// A check row with a headline, and a Thumbnail at its right whose tap raises
    /// OnThumbnailClicked.
    /// </summary>
    public class HeadlineCheckItem : CheckItem
    {
        public HeadlineCheckItem(SliderList sl)
            : base(sl)
        {
        }

        public event ThumbnailClicked OnThumbnailClicked;

        public Bitmap Thumbnail { get; set; }

        internal override int RightSpace
        {
            get { return Thumbnail == null ? Margin : Thumbnail.Width + 2 * Margin; }
        }

        public override void Paint(Graphics g, int Top, int Width)
        {
            base.Paint(g, Top, Width);
            if (Thumbnail != null)
                g.DrawImage(Thumbnail, Width - Margin - Thumbnail.Width, Top + (height - Thumbnail.Height) / 2, Thumbnail.Width, Thumbnail.Height);
        }

        internal override void Tap(int x, int width)
        {
            if (Thumbnail != null && x >= width - RightSpace)
            {
                if (OnThumbnailClicked != null)
                    OnThumbnailClicked(this);
                return;
            }
            base.Tap(x, width);
        }
    }

    /// <summary>
    /// A row meant to carry a control.
    /// </summary>
    public class ControlHostItem : TextItem
    {
        public ControlHostItem(SliderList sl)
            : base(sl)
        {
        }
    }
}
