// Stand-in for C1.Win.C1Ribbon: the items that hold other items (toolbar, toggle group,
// group, tab, configuration toolbar, application menu and quick access toolbar), shown as
// panels of their items' controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>Items side by side in one row.</summary>
    public class RibbonToolBar : RibbonItem
    {
        private readonly RibbonItemCollection _items;

        public RibbonToolBar()
        {
            _items = new RibbonItemCollection(this, true, Changed);
        }

        public RibbonItemCollection Items
        {
            get { return _items; }
        }

        internal override IEnumerable<RibbonItem> ChildItems
        {
            get { return _items; }
        }

        internal override Control BuildView()
        {
            ItemPanel panel = new ItemPanel(ItemPanel.Mode.Row);
            panel.AutoSize = true;
            return panel;
        }

        internal override void SyncView(Control view)
        {
            ((ItemPanel)view).Refill(_items);
            base.SyncView(view);
        }
    }

    /// <summary>Toggle buttons of which at most one is pressed.</summary>
    public class RibbonToggleGroup : RibbonToolBar
    {
        /// <summary>
        /// Only stored in this stub: nothing reads it, so it has no effect on the group's layout,
        /// whereas C1Ribbon uses it to set the space around the items' text.
        /// </summary>
        public FontPadding FontPadding { get; set; }
    }

    /// <summary>The items at the right end of the ribbon's tab row.</summary>
    public class RibbonConfigToolBar : RibbonToolBar
    {
    }

    /// <summary>Items under a caption; the launcher button beside the caption raises DialogLauncherClick.</summary>
    public class RibbonGroup : RibbonToolBar
    {
        private bool _hasLauncherButton;

        public event EventHandler DialogLauncherClick;

        public bool HasLauncherButton
        {
            get { return _hasLauncherButton; }
            set { _hasLauncherButton = value; Changed(); }
        }

        internal override Control BuildView()
        {
            Panel group = new Panel();
            ItemPanel items = new ItemPanel(ItemPanel.Mode.Stack);
            items.AutoSize = true;
            items.Location = new Point(3, 3);
            Label caption = new Label();
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.ForeColor = Color.FromArgb(21, 66, 139);
            Control launcher = new Control();
            launcher.Size = new Size(14, 14);
            launcher.Cursor = Cursors.Hand;
            launcher.Paint += delegate(object s, PaintEventArgs e)
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 1, 1, 10, 10);
                e.Graphics.DrawLine(SystemPens.ControlText, 4, 4, 9, 9);
                e.Graphics.DrawLine(SystemPens.ControlText, 9, 6, 9, 9);
                e.Graphics.DrawLine(SystemPens.ControlText, 6, 9, 9, 9);
            };
            launcher.Click += delegate
            {
                if (DialogLauncherClick != null)
                    DialogLauncherClick(this, EventArgs.Empty);
            };
            group.Controls.Add(items);
            group.Controls.Add(caption);
            group.Controls.Add(launcher);
            group.Paint += delegate(object s, PaintEventArgs e)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, group.Width - 1, 4, group.Width - 1, group.Height - 4);
            };
            items.SizeChanged += delegate { Place(group); };
            return group;
        }

        private void Place(Control group)
        {
            Control items = group.Controls[0], caption = group.Controls[1], launcher = group.Controls[2];
            int captionWidth = TextRenderer.MeasureText(Text, caption.Font).Width + (_hasLauncherButton ? 22 : 6);
            int width = Math.Max(items.Width + 6, captionWidth);
            group.Size = new Size(width + 2, ItemPanel.GroupHeight + 24);
            caption.SetBounds(0, ItemPanel.GroupHeight + 5, width - (_hasLauncherButton ? 16 : 0), 17);
            launcher.Location = new Point(width - 17, ItemPanel.GroupHeight + 5);
        }

        internal override void SyncView(Control view)
        {
            ItemPanel items = (ItemPanel)view.Controls[0];
            base.SyncView(items);
            view.Enabled = Enabled;
            view.Controls[1].Text = Text;
            view.Controls[2].Visible = _hasLauncherButton;
            Place(view);
        }
    }

    /// <summary>A page of the ribbon: its groups side by side. Selected shows it.</summary>
    public class RibbonTab : RibbonItem
    {
        private readonly RibbonItemCollection _groups;

        public RibbonTab()
        {
            _groups = new RibbonItemCollection(this, true, Changed);
        }

        public RibbonItemCollection Groups
        {
            get { return _groups; }
        }

        internal override IEnumerable<RibbonItem> ChildItems
        {
            get { return _groups; }
        }

        public bool Selected
        {
            get
            {
                C1Ribbon ribbon = Parent as C1Ribbon;
                return ribbon != null && ribbon.SelectedTab == this;
            }
            set
            {
                C1Ribbon ribbon = Parent as C1Ribbon;
                if (value && ribbon != null)
                    ribbon.SelectedTab = this;
            }
        }

        internal override Control BuildView()
        {
            ItemPanel panel = new ItemPanel(ItemPanel.Mode.Row);
            panel.AutoSize = true;
            panel.Location = new Point(2, 2);
            return panel;
        }

        internal override void SyncView(Control view)
        {
            ((ItemPanel)view).Refill(_groups);
            base.SyncView(view);
            C1Ribbon ribbon = Parent as C1Ribbon;
            if (ribbon != null)
                ribbon.SyncTabHeader(this);
        }
    }

    /// <summary>
    /// The menu behind the ribbon's application button: commands on the left, a list on the
    /// right (recent files) and buttons at the bottom.
    /// </summary>
    public class RibbonApplicationMenu : RibbonItem
    {
        private readonly RibbonItemCollection _left, _right, _bottom;

        public RibbonApplicationMenu()
        {
            _left = new RibbonItemCollection(this, true, delegate { });
            _right = new RibbonItemCollection(this, true, delegate { });
            _bottom = new RibbonItemCollection(this, true, delegate { });
        }

        public RibbonItemCollection LeftPaneItems
        {
            get { return _left; }
        }

        public RibbonItemCollection RightPaneItems
        {
            get { return _right; }
        }

        public RibbonItemCollection BottomPaneItems
        {
            get { return _bottom; }
        }

        internal override IEnumerable<RibbonItem> ChildItems
        {
            get
            {
                List<RibbonItem> all = new List<RibbonItem>(_left);
                all.AddRange(_right);
                all.AddRange(_bottom);
                return all;
            }
        }

        internal override Control BuildView()
        {
            Button button = new Button();
            RibbonButton.Style(button);
            button.BackColor = Color.FromArgb(43, 87, 154);
            button.ForeColor = Color.White;
            button.MinimumSize = new Size(50, 24);
            button.Click += delegate { ShowMenu(button); };
            return button;
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            view.Text = Text.Length > 0 ? Text : "File";
        }

        /// <summary>Drops the menu down under the control, built from the panes as they are now.</summary>
        private void ShowMenu(Control under)
        {
            Panel content = new Panel();
            content.Font = under.Font;
            content.BackColor = Color.FromArgb(233, 238, 247);
            ItemPanel left = Pane(ItemPanel.Mode.Column, _left), right = Pane(ItemPanel.Mode.Column, _right), bottom = Pane(ItemPanel.Mode.Row, _bottom);
            Size l = left.Arrange(false), r = right.Arrange(false), b = bottom.Arrange(false);
            int height = Math.Max(l.Height, r.Height);
            left.SetBounds(4, 4, Math.Max(l.Width, 180), height);
            right.SetBounds(left.Right + 6, 4, Math.Max(r.Width, 240), height);
            right.BackColor = Color.White;
            int width = right.Right + 4;
            bottom.SetBounds(width - b.Width - 4, height + 10, b.Width, b.Height);
            content.Size = new Size(width, bottom.Bottom + 4);
            content.Controls.AddRange(new Control[] { left, right, bottom });
            Popup popup = new Popup(content);
            popup.Closed += delegate { content.BeginInvoke((MethodInvoker)content.Dispose); };
            popup.Show(under, new Point(0, under.Height));
        }

        private static ItemPanel Pane(ItemPanel.Mode mode, RibbonItemCollection items)
        {
            ItemPanel pane = new ItemPanel(mode);
            pane.Fill(items);
            return pane;
        }
    }

    /// <summary>
    /// The quick access toolbar: the items it links to, and a drop-down to add or remove the
    /// offered items (HotItemLinks) and to move it below or above the ribbon.
    /// </summary>
    public class RibbonQat : RibbonItem
    {
        private readonly RibbonItemCollection _itemLinks, _hotItemLinks;
        private bool _belowRibbon;

        public RibbonQat()
        {
            _itemLinks = new RibbonItemCollection(this, false, Changed);
            _hotItemLinks = new RibbonItemCollection(this, false, delegate { });
        }

        /// <summary>The items shown.</summary>
        public RibbonItemCollection ItemLinks
        {
            get { return _itemLinks; }
        }

        /// <summary>The items shown (the same list as ItemLinks).</summary>
        public RibbonItemCollection Items
        {
            get { return _itemLinks; }
        }

        /// <summary>The items a user can add from the drop-down.</summary>
        public RibbonItemCollection HotItemLinks
        {
            get { return _hotItemLinks; }
        }

        internal override IEnumerable<RibbonItem> ChildItems
        {
            get { return _itemLinks; }
        }

        public bool BelowRibbon
        {
            get { return _belowRibbon; }
            set
            {
                _belowRibbon = value;
                C1Ribbon ribbon = Parent as C1Ribbon;
                if (ribbon != null)
                    ribbon.LayoutRows();
            }
        }

        internal override Control BuildView()
        {
            ItemPanel row = new ItemPanel(ItemPanel.Mode.Row);
            row.AutoSize = true;
            return row;
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            ItemPanel row = (ItemPanel)view;
            row.Fill(_itemLinks);
            Button more = new Button();
            RibbonButton.Style(more);
            more.Text = "\u25BE";
            more.Click += delegate { ShowCustomizeMenu(more); };
            row.Controls.Add(more);
        }

        private void ShowCustomizeMenu(Control under)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (RibbonItem item in _hotItemLinks)
            {
                RibbonItem hot = item;
                ToolStripMenuItem entry = new ToolStripMenuItem(item.Text.Length > 0 ? item.Text : item.Name, item.SmallImage);
                entry.Checked = _itemLinks.Contains(item);
                entry.Click += delegate
                {
                    if (_itemLinks.Contains(hot))
                        _itemLinks.Remove(hot);
                    else
                        _itemLinks.Add(hot);
                };
                menu.Items.Add(entry);
            }
            if (menu.Items.Count > 0)
                menu.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem place = new ToolStripMenuItem(_belowRibbon ? "Show Above the Ribbon" : "Show Below the Ribbon");
            place.Click += delegate { BelowRibbon = !_belowRibbon; };
            menu.Items.Add(place);
            menu.Show(under, new Point(0, under.Height));
        }
    }
}
