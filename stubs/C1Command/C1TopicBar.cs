// Stand-in for the topic bar of C1.Win.C1Command (C1TopicBar, C1TopicPage): a small
// replacement built on a Windows Forms Panel, with only the members ThemeBuilder calls. Each
// page is a caption strip followed by a body of PagePadding's height; clicking a caption
// collapses or expands the page and raises PageCollapsed or PageExpanded.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public class C1TopicBarPageEventArgs : EventArgs
    {
        private readonly C1TopicPage _page;

        internal C1TopicBarPageEventArgs(C1TopicPage page)
        {
            _page = page;
        }

        public C1TopicPage Page
        {
            get { return _page; }
        }
    }

    public delegate void C1TopicBarPageEventHandler(object sender, C1TopicBarPageEventArgs e);

    /// <summary>
    /// Pages here hold no links and a page body is only empty space, unlike the library's topic
    /// bar, whose pages list topic links under their captions.
    /// </summary>
    public class C1TopicPage
    {
        internal C1TopicBar Owner;
        private bool _collapsed;

        public string Text { get; set; }
        public ImageList ImageList { get; set; }

        /// <summary>The page's position in its topic bar, or -1 outside one.</summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.Pages.IndexOf(this); }
        }

        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                if (_collapsed == value)
                    return;
                _collapsed = value;
                if (Owner != null)
                    Owner.OnPageStateChanged(this);
            }
        }
    }

    public class C1TopicPageCollection : Collection<C1TopicPage>
    {
        private readonly C1TopicBar _owner;

        internal C1TopicPageCollection(C1TopicBar owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, C1TopicPage item)
        {
            item.Owner = _owner;
            base.InsertItem(index, item);
            _owner.PagesChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _owner.PagesChanged();
        }

        protected override void ClearItems()
        {
            foreach (C1TopicPage page in this)
                page.Owner = null;
            base.ClearItems();
            _owner.PagesChanged();
        }
    }

    public class C1TopicBar : Panel, ISupportInitialize
    {
        /// <summary>Height of a page's caption strip.</summary>
        private const int CaptionHeight = 21;

        private readonly C1TopicPageCollection _pages;
        private Padding _pagePadding = new Padding(4);
        private int _pageOffset;

        public C1TopicBar()
        {
            _pages = new C1TopicPageCollection(this);
            DoubleBuffered = true;
            BackColor = Color.FromArgb(234, 241, 250);
        }

        public event C1TopicBarPageEventHandler PageCollapsed;

        public event C1TopicBarPageEventHandler PageExpanded;

        public C1TopicPageCollection Pages
        {
            get { return _pages; }
        }

        /// <summary>Space inside each expanded page; its vertical part is the page body's height.</summary>
        public Padding PagePadding
        {
            get { return _pagePadding; }
            set { _pagePadding = value; PagesChanged(); }
        }

        /// <summary>Space above the first page.</summary>
        public int PageOffset
        {
            get { return _pageOffset; }
            set { _pageOffset = value; PagesChanged(); }
        }

        /// <summary>
        /// ImageList, VisualStyle and VisualStyleBase are only stored in this stub: no image is
        /// drawn, and the caption colors and background stay fixed whatever style is set, unlike
        /// the library control, which draws with its images and the chosen visual style.
        /// </summary>
        public ImageList ImageList { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        /// <summary>The caption strip of the page, in client coordinates.</summary>
        private Rectangle GetCaptionBounds(C1TopicPage page)
        {
            int y = _pageOffset + AutoScrollPosition.Y;
            foreach (C1TopicPage p in _pages)
            {
                if (p == page)
                    return new Rectangle(0, y, ClientSize.Width, CaptionHeight);
                y += CaptionHeight + (p.Collapsed ? 0 : _pagePadding.Vertical);
            }
            return Rectangle.Empty;
        }

        /// <summary>Sets the scroll range to the pages' height and repaints.</summary>
        internal void PagesChanged()
        {
            int height = _pageOffset;
            foreach (C1TopicPage p in _pages)
                height += CaptionHeight + (p.Collapsed ? 0 : _pagePadding.Vertical);
            AutoScrollMinSize = new Size(0, height);
            Invalidate();
        }

        internal void OnPageStateChanged(C1TopicPage page)
        {
            PagesChanged();
            C1TopicBarPageEventArgs e = new C1TopicBarPageEventArgs(page);
            if (page.Collapsed)
            {
                if (PageCollapsed != null)
                    PageCollapsed(this, e);
            }
            else if (PageExpanded != null)
                PageExpanded(this, e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (C1TopicPage page in _pages)
            {
                if (GetCaptionBounds(page).Contains(e.Location))
                {
                    page.Collapsed = !page.Collapsed;
                    return;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (C1TopicPage page in _pages)
            {
                Rectangle r = GetCaptionBounds(page);
                using (Brush b = new SolidBrush(Color.FromArgb(191, 219, 255)))
                    e.Graphics.FillRectangle(b, r);
                e.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                Rectangle text = new Rectangle(r.X + 6, r.Y, r.Width - 26, r.Height);
                using (Font bold = new Font(Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, page.Text, bold, text, Color.FromArgb(21, 66, 139),
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                int cx = r.Right - 12, cy = r.Y + r.Height / 2;
                Point[] chevron = page.Collapsed
                    ? new Point[] { new Point(cx - 4, cy - 2), new Point(cx, cy + 2), new Point(cx + 4, cy - 2) }
                    : new Point[] { new Point(cx - 4, cy + 2), new Point(cx, cy - 2), new Point(cx + 4, cy + 2) };
                e.Graphics.DrawLines(SystemPens.ControlText, chevron);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
