// Stand-in for C1.Win.C1Ribbon (the ribbon, its items, application menu, quick access toolbar
// and status bar): a small replacement built on Windows Forms' own controls, with only the
// members ThemeBuilder calls. This file holds the item base, the item collection, the event
// arguments and the panels that lay the items' controls out.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public enum TextImageRelation { ImageBeforeText, ImageAboveText }

    public enum FontPadding { Default, Minimal, None }

    /// <summary>
    /// The base of all ribbon items. An item is a component holding its state; each place that
    /// shows it asks for a view (a Windows Forms control) that follows that state.
    /// </summary>
    public class RibbonItem : Component
    {
        private static ToolTip _tips;
        private readonly List<Control> _views = new List<Control>();
        private string _text = string.Empty;
        private string _toolTip;
        private bool _enabled = true;
        private Image _smallImage;
        private Image _largeImage;

        /// <summary>Raised before a user's click on any item is handled (open menus close then).</summary>
        internal static event EventHandler UserClicking;

        public event EventHandler Click;

        public event EventHandler TextChanged;

        public string Name { get; set; }

        public Font Font { get; set; }

        /// <summary>The item, ribbon or status bar that holds this item.</summary>
        public Component Parent { get; internal set; }

        public virtual string Text
        {
            get { return _text; }
            set
            {
                value = value ?? string.Empty;
                if (_text == value)
                    return;
                _text = value;
                Changed();
                if (TextChanged != null)
                    TextChanged(this, EventArgs.Empty);
            }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; Changed(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; Changed(); }
        }

        public Image SmallImage
        {
            get { return _smallImage; }
            set { _smallImage = value; Changed(); }
        }

        public Image LargeImage
        {
            get { return _largeImage; }
            set { _largeImage = value; Changed(); }
        }

        /// <summary>Raises Click as a user's click does.</summary>
        internal void PerformClick()
        {
            if (UserClicking != null)
                UserClicking(this, EventArgs.Empty);
            OnUserClick();
        }

        internal virtual void OnUserClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }

        /// <summary>True when the item and all the items holding it are enabled.</summary>
        internal bool EnabledInTree
        {
            get
            {
                for (RibbonItem i = this; i != null; i = i.Parent as RibbonItem)
                    if (!i.Enabled)
                        return false;
                return true;
            }
        }

        /// <summary>The items this item holds, or null.</summary>
        internal virtual IEnumerable<RibbonItem> ChildItems
        {
            get { return null; }
        }

        /// <summary>A large item takes the whole height of a group.</summary>
        internal virtual bool IsLarge
        {
            get { return false; }
        }

        #region views

        internal Control CreateView()
        {
            Control view = BuildView();
            _views.Add(view);
            view.Disposed += delegate { _views.Remove(view); };
            SyncView(view);
            return view;
        }

        internal virtual Control BuildView()
        {
            return new Control();
        }

        /// <summary>Brings a view in line with the item's state.</summary>
        internal virtual void SyncView(Control view)
        {
            view.Enabled = _enabled;
            SetTip(view, _toolTip);
        }

        private static void SetTip(Control view, string tip)
        {
            if (_tips == null)
                _tips = new ToolTip();
            _tips.SetToolTip(view, tip);
            foreach (Control c in view.Controls)
                if (!(c.Tag is RibbonItem))
                    SetTip(c, tip);
        }

        /// <summary>Tells every view of the item that its state changed.</summary>
        internal void Changed()
        {
            foreach (Control view in _views.ToArray())
                SyncView(view);
        }

        #endregion
    }

    /// <summary>
    /// Items held by a ribbon part, in order. A holding collection makes its owner the items'
    /// Parent; a link collection (the quick access toolbar's) only points at items.
    /// </summary>
    public class RibbonItemCollection : Collection<RibbonItem>
    {
        private readonly Component _owner;
        private readonly bool _holds;
        private readonly Action _changed;

        internal RibbonItemCollection(Component owner, bool holds, Action changed)
        {
            _owner = owner;
            _holds = holds;
            _changed = changed;
        }

        protected override void InsertItem(int index, RibbonItem item)
        {
            base.InsertItem(index, item);
            if (_holds)
                item.Parent = _owner;
            _changed();
        }

        protected override void SetItem(int index, RibbonItem item)
        {
            base.SetItem(index, item);
            if (_holds)
                item.Parent = _owner;
            _changed();
        }

        protected override void RemoveItem(int index)
        {
            if (_holds)
                this[index].Parent = null;
            base.RemoveItem(index);
            _changed();
        }

        protected override void ClearItems()
        {
            if (_holds)
                foreach (RibbonItem item in this)
                    item.Parent = null;
            base.ClearItems();
            _changed();
        }
    }

    public class DrawItemEventArgs : EventArgs
    {
        private readonly Color _backColor;

        internal DrawItemEventArgs(Graphics graphics, Rectangle bounds, Color foreColor, Color backColor)
        {
            Graphics = graphics;
            Bounds = bounds;
            ForeColor = foreColor;
            _backColor = backColor;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public Color ForeColor { get; private set; }

        /// <summary>Fills the item's bounds with its background (the highlight when it is selected).</summary>
        public void DrawBackground()
        {
            using (Brush b = new SolidBrush(_backColor))
                Graphics.FillRectangle(b, Bounds);
        }
    }

    public class MeasureItemEventArgs : EventArgs
    {
        internal MeasureItemEventArgs(int itemWidth)
        {
            ItemWidth = itemWidth;
        }

        public int ItemWidth { get; set; }
    }

    public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

    public delegate void MeasureItemEventHandler(object sender, MeasureItemEventArgs e);

    /// <summary>A named image that tooltips can refer to.</summary>
    public class ImageEntry
    {
        public ImageEntry(string key, Image image)
        {
            Key = key;
            Image = image;
        }

        public string Key { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>
    /// Lays item views out: in a row, in a column, or as a ribbon group does, stacking small
    /// items three to a column while a large item takes a column of its own.
    /// </summary>
    internal class ItemPanel : Panel
    {
        internal enum Mode { Row, Column, Stack }

        internal const int GroupHeight = 68;
        private readonly Mode _mode;

        internal ItemPanel(Mode mode)
        {
            _mode = mode;
            Margin = Padding.Empty;
        }

        /// <summary>Replaces the views with new ones for the items.</summary>
        internal void Fill(IEnumerable<RibbonItem> items)
        {
            SuspendLayout();
            foreach (Control old in new List<Control>(EachControl()))
                old.Dispose();
            Controls.Clear();
            foreach (RibbonItem item in items)
            {
                Control view = item.CreateView();
                view.Tag = item;
                Controls.Add(view);
            }
            ResumeLayout(true);
        }

        /// <summary>Fills the panel again when its views are not those of the items.</summary>
        internal void Refill(IEnumerable<RibbonItem> items)
        {
            List<RibbonItem> shown = new List<RibbonItem>();
            foreach (Control c in Controls)
                shown.Add((RibbonItem)c.Tag);
            if (!shown.SequenceEqual(items))
                Fill(items);
        }

        private IEnumerable<Control> EachControl()
        {
            foreach (Control c in Controls)
                yield return c;
        }

        private static Size Measure(Control c)
        {
            ItemPanel panel = c as ItemPanel;
            if (panel != null)
                return panel.Arrange(false);
            if (c.Tag is RibbonSeparator)
                return new Size(6, 6);
            return c.AutoSize ? c.GetPreferredSize(Size.Empty) : c.Size;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return Arrange(false);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Size size = Arrange(true);
            if (AutoSize && Size != size)
                Size = size;
        }

        /// <summary>Places the views (when place is set) and returns the size they take.</summary>
        internal Size Arrange(bool place)
        {
            List<Control> shown = new List<Control>();
            foreach (Control c in Controls)
                shown.Add(c);
            int x = 0, y = 0, across = 0, along = 0;
            List<Size> sizes = shown.ConvertAll(Measure);
            foreach (Size s in sizes)
                across = Math.Max(across, _mode == Mode.Column ? s.Width : s.Height);
            for (int i = 0; i < shown.Count; i++)
            {
                Control c = shown[i];
                Size s = sizes[i];
                bool separator = c.Tag is RibbonSeparator;
                Rectangle r;
                if (_mode == Mode.Row)
                {
                    r = separator ? new Rectangle(x, 0, 6, across) : new Rectangle(x, (across - s.Height) / 2, s.Width, s.Height);
                    x += r.Width + 1;
                }
                else if (_mode == Mode.Column)
                {
                    r = new Rectangle(0, y, place ? Math.Max(across, ClientSize.Width) : across, separator ? 6 : s.Height);
                    y += r.Height;
                }
                else
                {
                    bool large = separator || s.Height > GroupHeight / 2 || (c.Tag is RibbonItem && ((RibbonItem)c.Tag).IsLarge);
                    if (large || y + s.Height > GroupHeight)
                    {
                        x += along;
                        along = 0;
                        y = 0;
                    }
                    r = large ? new Rectangle(x, 0, separator ? 6 : Math.Max(s.Width, 40), GroupHeight) : new Rectangle(x, y, s.Width, s.Height);
                    along = Math.Max(along, r.Width + 2);
                    y = large ? GroupHeight : y + s.Height + 1;
                }
                if (place)
                    c.Bounds = r;
            }
            if (_mode == Mode.Row)
                return new Size(Math.Max(x - 1, 0), across);
            if (_mode == Mode.Column)
                return new Size(across, y);
            return new Size(x + along, GroupHeight);
        }
    }

    /// <summary>A thin line between items, drawn along its longer side.</summary>
    internal class SeparatorLine : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Height >= Width)
            {
                int x = Width / 2;
                e.Graphics.DrawLine(SystemPens.ControlDark, x, 2, x, Height - 3);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, x + 1, 2, x + 1, Height - 3);
            }
            else
            {
                int y = Height / 2;
                e.Graphics.DrawLine(SystemPens.ControlDark, 2, y, Width - 3, y);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 2, y + 1, Width - 3, y + 1);
            }
        }
    }

    /// <summary>A drop-down that shows a control and closes when a user clicks an item.</summary>
    internal class Popup : ToolStripDropDown
    {
        internal Popup(Control content)
        {
            AutoSize = true;
            Font = content.Font;
            Padding = new Padding(1);
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            host.Size = content.Size;
            Items.Add(host);
            EventHandler close = delegate { Close(); };
            Opened += delegate { RibbonItem.UserClicking += close; };
            Closed += delegate { RibbonItem.UserClicking -= close; };
        }
    }
}
