// Stand-in for the docking tabs of C1.Win.C1Command (C1DockingTab, C1DockingTabPage,
// C1CommandDock): a small replacement built on the Windows Forms TabControl and Panel, with
// only the members ThemeBuilder calls. Tabs show a close mark when CanCloseTabs is set;
// clicking it raises TabPageClosing and TabPageClosed. SaveLayout/RestoreLayout write and read
// the docks' sizes and the tabs' pages in an XML file.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace C1.Win.C1Command
{
    public enum TabStyleEnum { Default, Office2007, Alt2007, Office2007WithTabs, Custom1 }

    public enum TabSizeModeEnum { Normal, SameSize, ActualSize }

    public enum VisualStyle { Custom, Office2007Blue, Windows7 }

    public class TabPageEventArgs : EventArgs
    {
        private readonly C1DockingTabPage _page;

        internal TabPageEventArgs(C1DockingTabPage page)
        {
            _page = page;
        }

        public C1DockingTabPage TabPage
        {
            get { return _page; }
        }
    }

    public class TabPageCancelEventArgs : TabPageEventArgs
    {
        internal TabPageCancelEventArgs(C1DockingTabPage page) : base(page) { }

        public bool Cancel { get; set; }
    }

    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);

    public class C1DockingTabPage : TabPage
    {
    }

    /// <summary>The pages of a docking tab, typed as docking tab pages.</summary>
    public class C1DockingTabPageCollection : TabControl.TabPageCollection
    {
        private readonly C1DockingTab _owner;

        internal C1DockingTabPageCollection(C1DockingTab owner) : base(owner)
        {
            _owner = owner;
        }

        public new C1DockingTabPage this[int index]
        {
            get { return (C1DockingTabPage)base[index]; }
        }

        /// <summary>
        /// Inserts the page; an index past the end appends it. The selected page stays selected
        /// and shown (Mono keeps the selected index, which would then name the new, hidden page).
        /// </summary>
        public new void Insert(int index, TabPage page)
        {
            TabPage selected = _owner.SelectedTab;
            base.Insert(Math.Min(index, Count), page);
            if (selected != null && _owner.SelectedTab != selected)
                _owner.Reselect(selected);
        }
    }

    /// <summary>
    /// A panel docked to a side of its form that holds docking tabs: a tab fills it, and its
    /// inner edge can be dragged to resize it.
    /// </summary>
    public class C1CommandDock : Panel, ISupportInitialize
    {
        private const int Grip = 4;
        private int _dragFrom = -1, _sizeFrom;

        public int Id { get; set; }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is C1DockingTab)
                e.Control.Dock = DockStyle.Fill;
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            Padding = new Padding(Dock == DockStyle.Right ? Grip : 0, Dock == DockStyle.Bottom ? Grip : 0,
                Dock == DockStyle.Left ? Grip : 0, Dock == DockStyle.Top ? Grip : 0);
            Cursor = Dock == DockStyle.Left || Dock == DockStyle.Right ? Cursors.VSplit
                : Dock == DockStyle.Top || Dock == DockStyle.Bottom ? Cursors.HSplit : Cursors.Default;
        }

        private int Along(Point p)
        {
            return Dock == DockStyle.Left || Dock == DockStyle.Right ? p.X : p.Y;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragFrom = Along(PointToScreen(e.Location));
            _sizeFrom = Dock == DockStyle.Left || Dock == DockStyle.Right ? Width : Height;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragFrom < 0 || e.Button != MouseButtons.Left)
                return;
            int moved = Along(PointToScreen(e.Location)) - _dragFrom;
            if (Dock == DockStyle.Left)
                Width = Math.Max(Grip, _sizeFrom + moved);
            else if (Dock == DockStyle.Right)
                Width = Math.Max(Grip, _sizeFrom - moved);
            else if (Dock == DockStyle.Top)
                Height = Math.Max(Grip, _sizeFrom + moved);
            else if (Dock == DockStyle.Bottom)
                Height = Math.Max(Grip, _sizeFrom - moved);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragFrom = -1;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class C1DockingTab : TabControl, ISupportInitialize
    {
        private const int CloseMarkSize = 9;
        private readonly C1DockingTabPageCollection _pages;
        private bool _canCloseTabs;
        private bool _reselecting;

        public C1DockingTab()
        {
            _pages = new C1DockingTabPageCollection(this);
        }

        public event TabPageCancelEventHandler TabPageClosing;

        public event TabPageEventHandler TabPageClosed;

        public new C1DockingTabPageCollection TabPages
        {
            get { return _pages; }
        }

        public new C1DockingTabPage SelectedTab
        {
            get { return (C1DockingTabPage)base.SelectedTab; }
            set { base.SelectedTab = value; }
        }

        /// <summary>Selects the page again at its new index, with no SelectedIndexChanged.</summary>
        internal void Reselect(TabPage page)
        {
            _reselecting = true;
            try
            {
                base.SelectedTab = page;
            }
            finally
            {
                _reselecting = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!_reselecting)
                base.OnSelectedIndexChanged(e);
        }

        /// <summary>When set, each tab shows a close mark that closes its page.</summary>
        public bool CanCloseTabs
        {
            get { return _canCloseTabs; }
            set
            {
                _canCloseTabs = value;
                DrawMode = value ? TabDrawMode.OwnerDrawFixed : TabDrawMode.Normal;
                Padding = value ? new Point(6 + CloseMarkSize, 3) : new Point(6, 3);
            }
        }

        public BorderStyle BorderStyle { get; set; }
        public bool CanAutoHide { get; set; }
        public bool CanMoveTabs { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowSingleTab { get; set; }
        public bool ShowTabList { get; set; }
        public int TabAreaSpacing { get; set; }
        public int TabsSpacing { get; set; }
        public TabSizeModeEnum TabSizeMode { get; set; }
        public TabStyleEnum TabStyle { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        /// <summary>
        /// Raises TabPageClosing; the page closes unless a handler cancels. Returns true when
        /// the page may close.
        /// </summary>
        protected virtual bool OnTabPageClosing(TabPageCancelEventArgs e)
        {
            if (TabPageClosing != null)
                TabPageClosing(this, e);
            return !e.Cancel;
        }

        protected virtual void OnTabPageClosed(TabPageEventArgs e)
        {
            if (TabPageClosed != null)
                TabPageClosed(this, e);
        }

        /// <summary>
        /// Takes the page out of the tabs (it is kept, not disposed, so it can be added again).
        /// Returns false when a TabPageClosing handler cancels. With no page left, a tab in a dock
        /// hides and the dock gives up its room (width or height 0).
        /// </summary>
        public bool Close(C1DockingTabPage page)
        {
            if (page == null || !TabPages.Contains(page))
                return false;
            if (!OnTabPageClosing(new TabPageCancelEventArgs(page)))
                return false;
            TabPages.Remove(page);
            OnTabPageClosed(new TabPageEventArgs(page));
            C1CommandDock dock = Parent as C1CommandDock;
            if (TabPages.Count == 0 && dock != null)
            {
                Visible = false;
                if (dock.Dock == DockStyle.Left || dock.Dock == DockStyle.Right)
                    dock.Width = 0;
                else
                    dock.Height = 0;
            }
            return true;
        }

        /// <summary>Makes the selected tab's header visible; a TabControl keeps it in view itself.</summary>
        public void ScrollToSelectedTab()
        {
            if (SelectedIndex >= 0)
                Invalidate();
        }

        private Rectangle CloseMarkBounds(int index)
        {
            Rectangle tab = GetTabRect(index);
            return new Rectangle(tab.Right - CloseMarkSize - 4, tab.Top + (tab.Height - CloseMarkSize) / 2, CloseMarkSize, CloseMarkSize);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0 || e.Index >= TabPages.Count)
                return;
            Rectangle tab = GetTabRect(e.Index);
            Rectangle text = new Rectangle(tab.X + 4, tab.Y, tab.Width - CloseMarkSize - 8, tab.Height);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, text, ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            Rectangle mark = CloseMarkBounds(e.Index);
            using (Pen pen = new Pen(SystemColors.ControlDarkDark, 1.5f))
            {
                e.Graphics.DrawLine(pen, mark.Left, mark.Top, mark.Right, mark.Bottom);
                e.Graphics.DrawLine(pen, mark.Left, mark.Bottom, mark.Right, mark.Top);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_canCloseTabs)
                return;
            for (int i = 0; i < TabPages.Count; i++)
            {
                Rectangle mark = CloseMarkBounds(i);
                mark.Inflate(2, 2);
                if (mark.Contains(e.Location) || (e.Button == MouseButtons.Middle && GetTabRect(i).Contains(e.Location)))
                {
                    Close(TabPages[i]);
                    return;
                }
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        #region layout file

        /// <summary>
        /// Writes the layout of the docks and docking tabs under the control: each dock's side
        /// and size, each tab's visibility, pages (by name, in order) and selected page.
        /// </summary>
        public static void SaveLayout(Control control, string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter w = XmlWriter.Create(fileName, settings))
            {
                w.WriteStartElement("Layout");
                WriteLayout(control, w);
                w.WriteEndElement();
            }
        }

        private static void WriteLayout(Control parent, XmlWriter w)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is C1CommandDock && c.Name.Length > 0)
                {
                    w.WriteStartElement("Dock");
                    w.WriteAttributeString("name", c.Name);
                    w.WriteAttributeString("dock", c.Dock.ToString());
                    w.WriteAttributeString("width", c.Width.ToString());
                    w.WriteAttributeString("height", c.Height.ToString());
                    w.WriteEndElement();
                }
                C1DockingTab tab = c as C1DockingTab;
                if (tab != null && tab.Name.Length > 0)
                {
                    w.WriteStartElement("Tab");
                    w.WriteAttributeString("name", tab.Name);
                    w.WriteAttributeString("visible", tab.Visible.ToString());
                    w.WriteAttributeString("selected", tab.SelectedIndex.ToString());
                    foreach (C1DockingTabPage page in tab.TabPages)
                    {
                        w.WriteStartElement("Page");
                        w.WriteAttributeString("name", page.Name);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                WriteLayout(c, w);
            }
        }

        /// <summary>
        /// Reads a file written by SaveLayout and applies it to the docks and docking tabs of
        /// the same names under the control. A tab's pages named in the file are put in the
        /// saved order; its other named pages are closed as a user closes them.
        /// </summary>
        public static void RestoreLayout(Control control, string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Dock"))
            {
                Control dock = Find(control, e.GetAttribute("name"));
                if (dock == null)
                    continue;
                dock.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), e.GetAttribute("dock"));
                dock.Size = new Size(int.Parse(e.GetAttribute("width")), int.Parse(e.GetAttribute("height")));
            }
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Tab"))
            {
                C1DockingTab tab = Find(control, e.GetAttribute("name")) as C1DockingTab;
                if (tab == null)
                    continue;
                XmlNodeList names = e.SelectNodes("Page");
                int at = 0;
                foreach (XmlElement p in names)
                {
                    foreach (C1DockingTabPage page in tab.TabPages)
                    {
                        if (page.Name == p.GetAttribute("name"))
                        {
                            tab.TabPages.Remove(page);
                            tab.TabPages.Insert(at++, page);
                            break;
                        }
                    }
                }
                for (int i = tab.TabPages.Count - 1; i >= at; i--)
                {
                    if (tab.TabPages[i].Name.Length > 0)
                        tab.Close(tab.TabPages[i]);
                }
                int selected = int.Parse(e.GetAttribute("selected"));
                if (selected >= 0 && selected < tab.TabPages.Count)
                    tab.SelectedIndex = selected;
                tab.Visible = bool.Parse(e.GetAttribute("visible"));
            }
        }

        private static Control Find(Control parent, string name)
        {
            Control[] found = parent.Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }

        #endregion
    }
}
