// Stand-in for C1.Win.C1Ribbon: the ribbon control (application button, tab row, groups of
// the selected tab, quick access toolbar), the status bar and the ribbon form, built on
// Windows Forms panels and buttons. The form gives each button's ShortcutKeys to it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public class RibbonToolTipSettings
    {
        private readonly Collection<ImageEntry> _images = new Collection<ImageEntry>();

        /// <summary>Images that tooltip texts name.</summary>
        public Collection<ImageEntry> Images
        {
            get { return _images; }
        }

        public int MaximumWidth { get; set; }
    }

    public class C1Ribbon : Control, ISupportInitialize
    {
        private const int HeaderHeight = 26, QatHeight = 26;
        private static readonly Color Back = Color.FromArgb(219, 232, 249);

        private readonly RibbonItemCollection _tabs;
        private readonly RibbonItemCollection _qatItemsHolder;
        private readonly RibbonToolTipSettings _toolTipSettings = new RibbonToolTipSettings();
        private readonly Panel _header = new Panel(), _body = new Panel(), _qatRow = new Panel();
        private readonly FlowLayoutPanel _tabStrip = new FlowLayoutPanel();
        private readonly Dictionary<RibbonTab, Control> _tabViews = new Dictionary<RibbonTab, Control>();
        private readonly Dictionary<RibbonTab, CheckBox> _tabHeaders = new Dictionary<RibbonTab, CheckBox>();
        private RibbonApplicationMenu _applicationMenu;
        private RibbonConfigToolBar _configToolBar;
        private RibbonQat _qat;
        private RibbonTab _selectedTab;
        private Control _appView, _configView, _qatView;
        private bool _initializing;

        public C1Ribbon()
        {
            _initializing = true;
            _tabs = new RibbonItemCollection(this, true, Rebuild);
            _qatItemsHolder = new RibbonItemCollection(this, false, delegate { });
            ApplicationMenuHolder = new RibbonApplicationMenu();
            ConfigToolBarHolder = new RibbonConfigToolBar();
            QatHolder = new RibbonQat();
            Dock = DockStyle.Top;
            BackColor = Back;
            _header.Dock = DockStyle.Top;
            _header.Height = HeaderHeight;
            _tabStrip.Dock = DockStyle.Fill;
            _tabStrip.WrapContents = false;
            _tabStrip.Padding = new Padding(6, 2, 0, 0);
            _header.Controls.Add(_tabStrip);
            _body.Dock = DockStyle.Fill;
            _body.AutoScroll = true;
            _body.BackColor = Color.FromArgb(233, 241, 252);
            _qatRow.Height = QatHeight;
            _initializing = false;
            Rebuild();
        }

        public RibbonItemCollection Tabs
        {
            get { return _tabs; }
        }

        /// <summary>The items that may be put on the quick access toolbar.</summary>
        public RibbonItemCollection QatItemsHolder
        {
            get { return _qatItemsHolder; }
        }

        public RibbonToolTipSettings ToolTipSettings
        {
            get { return _toolTipSettings; }
        }

        public RibbonApplicationMenu ApplicationMenuHolder
        {
            get { return _applicationMenu; }
            set { _applicationMenu = value; value.Parent = this; Rebuild(); }
        }

        public RibbonApplicationMenu ApplicationMenu
        {
            get { return _applicationMenu; }
        }

        public RibbonConfigToolBar ConfigToolBarHolder
        {
            get { return _configToolBar; }
            set { _configToolBar = value; value.Parent = this; Rebuild(); }
        }

        public RibbonQat QatHolder
        {
            get { return _qat; }
            set { _qat = value; value.Parent = this; Rebuild(); }
        }

        public RibbonQat Qat
        {
            get { return _qat; }
        }

        /// <summary>
        /// The names of the items on the quick access toolbar, separated by ';'. Setting it puts
        /// the named items (from QatItemsHolder or the toolbar's HotItemLinks) there in that order.
        /// </summary>
        public string QatItemIDs
        {
            get { return string.Join(";", _qat.ItemLinks.Select(i => i.Name).ToArray()); }
            set
            {
                List<RibbonItem> pool = _qatItemsHolder.Concat(_qat.HotItemLinks).ToList();
                _qat.ItemLinks.Clear();
                foreach (string name in (value ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    RibbonItem item = pool.FirstOrDefault(i => i.Name == name);
                    if (item != null && !_qat.ItemLinks.Contains(item))
                        _qat.ItemLinks.Add(item);
                }
            }
        }

        public RibbonTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                ShowSelectedTab();
            }
        }

        private void ShowSelectedTab()
        {
            foreach (KeyValuePair<RibbonTab, CheckBox> h in _tabHeaders)
                h.Value.Checked = h.Key == _selectedTab;
            _body.Controls.Clear();
            Control view;
            if (_selectedTab != null && _tabViews.TryGetValue(_selectedTab, out view))
                _body.Controls.Add(view);
        }

        /// <summary>Builds the views of all parts again.</summary>
        private void Rebuild()
        {
            if (_initializing || _qat == null || _configToolBar == null)
                return;
            SuspendLayout();
            foreach (Control old in new Control[] { _appView, _configView, _qatView }.Concat(_tabViews.Values).Concat(_tabHeaders.Values.Cast<Control>()))
                if (old != null)
                    old.Dispose();
            _tabViews.Clear();
            _tabHeaders.Clear();

            _appView = _applicationMenu.CreateView();
            _appView.Dock = DockStyle.Left;
            _configView = _configToolBar.CreateView();
            _configView.Dock = DockStyle.Right;
            _header.Controls.Add(_configView);
            _header.Controls.Add(_appView);
            foreach (RibbonTab tab in _tabs.OfType<RibbonTab>())
            {
                RibbonTab t = tab;
                CheckBox header = new CheckBox();
                header.Appearance = Appearance.Button;
                header.AutoCheck = false;
                header.AutoSize = true;
                header.FlatStyle = FlatStyle.Flat;
                header.FlatAppearance.BorderSize = 0;
                header.FlatAppearance.CheckedBackColor = _body.BackColor;
                header.Margin = new Padding(0, 0, 2, 0);
                header.Click += delegate { t.Selected = true; };
                _tabHeaders[tab] = header;
                _tabStrip.Controls.Add(header);
                _tabViews[tab] = tab.CreateView();
            }
            _qatView = _qat.CreateView();
            _qatView.Location = new Point(4, 2);
            _qatRow.Controls.Add(_qatView);
            if (_selectedTab == null || !_tabViews.ContainsKey(_selectedTab))
                _selectedTab = _tabs.OfType<RibbonTab>().FirstOrDefault();
            ShowSelectedTab();
            LayoutRows();
            ResumeLayout(true);
        }

        /// <summary>Updates the tab's header from its state.</summary>
        internal void SyncTabHeader(RibbonTab tab)
        {
            CheckBox header;
            if (!_tabHeaders.TryGetValue(tab, out header))
                return;
            header.Text = tab.Text.Length > 0 ? tab.Text : tab.Name;
            header.Enabled = tab.Enabled;
            header.ForeColor = tab.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
        }

        /// <summary>Puts the quick access toolbar above or below the tabs' groups.</summary>
        internal void LayoutRows()
        {
            Controls.Clear();
            Controls.Add(_body);
            _qatRow.Dock = _qat.BelowRibbon ? DockStyle.Bottom : DockStyle.Top;
            if (_qat.BelowRibbon)
            {
                Controls.Add(_qatRow);
                Controls.Add(_header);
            }
            else
            {
                Controls.Add(_header);
                Controls.Add(_qatRow);
            }
            // The body leaves room under the groups for a scroll bar when a tab is wider than the form.
            Height = HeaderHeight + ItemPanel.GroupHeight + 28 + SystemInformation.HorizontalScrollBarHeight + QatHeight;
        }

        private IEnumerable<RibbonItem> AllItems()
        {
            IEnumerable<RibbonItem> roots = _tabs.Concat(new RibbonItem[] { _applicationMenu, _configToolBar })
                .Concat(_qat.ItemLinks).Concat(_qatItemsHolder);
            return roots.SelectMany(Descendants);
        }

        private static IEnumerable<RibbonItem> Descendants(RibbonItem item)
        {
            yield return item;
            if (item.ChildItems != null)
                foreach (RibbonItem child in item.ChildItems)
                    foreach (RibbonItem d in Descendants(child))
                        yield return d;
        }

        /// <summary>Clicks the enabled button whose ShortcutKeys are the keys; false when there is none.</summary>
        internal bool ProcessShortcut(Keys keys)
        {
            RibbonButton button = AllItems().OfType<RibbonButton>()
                .FirstOrDefault(b => b.ShortcutKeys == keys && b.EnabledInTree);
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        /// <summary>The parts are laid out in pixels by the ribbon itself, so a form's scaling leaves them alone.</summary>
        protected override bool ScaleChildren
        {
            get { return false; }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
        }

        void ISupportInitialize.BeginInit()
        {
            _initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            _initializing = false;
            Rebuild();
        }
    }

    /// <summary>A bar at the bottom of the form with a left pane and a right pane of items.</summary>
    public class C1StatusBar : Control, ISupportInitialize
    {
        private readonly RibbonItemCollection _left, _right;
        private readonly ItemPanel _leftView = new ItemPanel(ItemPanel.Mode.Row), _rightView = new ItemPanel(ItemPanel.Mode.Row);
        private int _rightPaneWidth = 100;
        private bool _initializing;

        public C1StatusBar()
        {
            _left = new RibbonItemCollection(this, true, Rebuild);
            _right = new RibbonItemCollection(this, true, Rebuild);
            Dock = DockStyle.Bottom;
            Height = 26;
            BackColor = Color.FromArgb(219, 232, 249);
            foreach (ItemPanel pane in new ItemPanel[] { _leftView, _rightView })
            {
                pane.AutoSize = true;
                pane.RightToLeft = RightToLeft.No;
                pane.SizeChanged += delegate { PerformLayout(); };
                Controls.Add(pane);
            }
        }

        public RibbonItemCollection LeftPaneItems
        {
            get { return _left; }
        }

        public RibbonItemCollection RightPaneItems
        {
            get { return _right; }
        }

        public int RightPaneWidth
        {
            get { return _rightPaneWidth; }
            set { _rightPaneWidth = value; PerformLayout(); }
        }

        private void Rebuild()
        {
            if (_initializing)
                return;
            _leftView.Fill(_left);
            _rightView.Fill(_right);
            PerformLayout();
        }

        /// <summary>The right pane is RightPaneWidth wide, or wider when its items need it.</summary>
        private int RightPaneLeft
        {
            get { return Width - Math.Max(_rightPaneWidth, _rightView.Width + 4); }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            _leftView.Location = new Point(4, (Height - _leftView.Height) / 2);
            _rightView.Location = new Point(RightPaneLeft, (Height - _rightView.Height) / 2);
            Invalidate();
        }

        protected override bool ScaleChildren
        {
            get { return false; }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = RightPaneLeft - 4;
            e.Graphics.DrawLine(SystemPens.ControlDark, x, 3, x, Height - 4);
        }

        void ISupportInitialize.BeginInit()
        {
            _initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            _initializing = false;
            Rebuild();
        }
    }

    /// <summary>A form that hosts a ribbon and passes the keys of ribbon buttons' ShortcutKeys to them.</summary>
    public class C1RibbonForm : Form
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (C1Ribbon ribbon in Ribbons(this))
                if (ribbon.ProcessShortcut(keyData))
                    return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private static IEnumerable<C1Ribbon> Ribbons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is C1Ribbon)
                    yield return (C1Ribbon)c;
                else
                    foreach (C1Ribbon r in Ribbons(c))
                        yield return r;
            }
        }
    }
}
