// Stand-in for C1.Win.C1Ribbon: the ribbon's single items (buttons, toggle buttons, split
// button, label, separator, combo box, colour picker, track bar), each shown through a
// Windows Forms control that raises the item's events when a user works it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinForms = System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public class RibbonButton : RibbonItem
    {
        private TextImageRelation _relation = TextImageRelation.ImageBeforeText;

        public RibbonButton() { }

        public RibbonButton(string text)
        {
            Text = text;
        }

        public event DrawItemEventHandler DrawItem;

        public event MeasureItemEventHandler MeasureItem;

        /// <summary>
        /// Only stored in this stub: pressing the keys raises no Click, unlike C1Ribbon, where the
        /// shortcut keys invoke the button.
        /// </summary>
        public Keys ShortcutKeys { get; set; }

        /// <summary>When set, a list showing the button (a combo box's) raises DrawItem and MeasureItem.</summary>
        public bool OwnerDraw { get; set; }

        public TextImageRelation TextImageRelation
        {
            get { return _relation; }
            set { _relation = value; Changed(); }
        }

        internal override bool IsLarge
        {
            get { return _relation == TextImageRelation.ImageAboveText; }
        }

        internal void OnDrawItem(DrawItemEventArgs e)
        {
            if (DrawItem != null)
                DrawItem(this, e);
        }

        internal void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (MeasureItem != null)
                MeasureItem(this, e);
        }

        internal override Control BuildView()
        {
            Button button = new Button();
            Style(button);
            button.Click += delegate { PerformClick(); };
            return button;
        }

        internal static void Style(ButtonBase button)
        {
            button.AutoSize = true;
            if (button is Button)
                ((Button)button).AutoSizeMode = AutoSizeMode.GrowAndShrink;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 231, 162);
            button.FlatAppearance.CheckedBackColor = Color.FromArgb(255, 200, 120);
            button.Margin = Padding.Empty;
            button.Padding = new Padding(1);
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            ButtonBase button = view as ButtonBase;
            if (button == null)
                return;
            button.Text = Text;
            bool large = IsLarge;
            button.Image = large ? (LargeImage ?? SmallImage) : SmallImage;
            button.TextImageRelation = large ? WinForms.TextImageRelation.ImageAboveText : WinForms.TextImageRelation.ImageBeforeText;
            button.TextAlign = large ? ContentAlignment.BottomCenter : ContentAlignment.MiddleLeft;
            button.ImageAlign = large ? ContentAlignment.TopCenter : ContentAlignment.MiddleLeft;
            button.MinimumSize = large ? new Size(40, ItemPanel.GroupHeight) : new Size(0, 22);
            if (Font != null)
                button.Font = Font;
        }
    }

    /// <summary>
    /// A button that stays pressed. Each click toggles it; in a toggle group, pressing one
    /// button releases the others.
    /// </summary>
    public class RibbonToggleButton : RibbonButton
    {
        private bool _pressed;

        public event EventHandler PressedChanged;

        public bool AllowSelection { get; set; }

        public bool Pressed
        {
            get { return _pressed; }
            set
            {
                if (_pressed == value)
                    return;
                _pressed = value;
                RibbonToggleGroup group = Parent as RibbonToggleGroup;
                if (value && group != null)
                    foreach (RibbonItem other in group.Items)
                        if (other != this && other is RibbonToggleButton)
                            ((RibbonToggleButton)other).Pressed = false;
                Changed();
                if (PressedChanged != null)
                    PressedChanged(this, EventArgs.Empty);
            }
        }

        internal override void OnUserClick()
        {
            Pressed = !Pressed;
            base.OnUserClick();
        }

        internal override Control BuildView()
        {
            CheckBox box = new CheckBox();
            box.Appearance = Appearance.Button;
            box.AutoCheck = false;
            Style(box);
            box.Click += delegate { PerformClick(); };
            return box;
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            ((CheckBox)view).Checked = _pressed;
            view.BackColor = _pressed ? Color.FromArgb(255, 200, 120) : Color.Empty;
        }
    }

    /// <summary>A button with an arrow beside it that drops its items down.</summary>
    public class RibbonSplitButton : RibbonButton
    {
        private readonly RibbonItemCollection _items;

        public RibbonSplitButton()
        {
            _items = new RibbonItemCollection(this, true, delegate { });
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
            Control main = base.BuildView();
            Button arrow = new Button();
            Style(arrow);
            arrow.Text = "\u25BE";
            arrow.MinimumSize = new Size(14, 22);
            arrow.Click += delegate
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                foreach (RibbonItem item in _items)
                {
                    RibbonItem chosen = item;
                    ToolStripMenuItem entry = new ToolStripMenuItem(item.Text, item.SmallImage);
                    entry.Enabled = item.Enabled;
                    entry.Click += delegate { chosen.PerformClick(); };
                    menu.Items.Add(entry);
                }
                menu.Show(arrow, new Point(0, arrow.Height));
            };
            panel.Controls.Add(main);
            panel.Controls.Add(arrow);
            return panel;
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view.Controls[0]);
            view.Enabled = Enabled;
            view.Controls[0].Enabled = true;
        }
    }

    public class RibbonLabel : RibbonItem
    {
        public RibbonLabel() { }

        public RibbonLabel(string text)
        {
            Text = text;
        }

        internal override Control BuildView()
        {
            Label label = new Label();
            label.AutoSize = true;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Padding = new Padding(0, 4, 0, 0);
            return label;
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            view.Text = Text;
            ((Label)view).Image = SmallImage;
        }
    }

    public class RibbonSeparator : RibbonItem
    {
        internal override Control BuildView()
        {
            return new SeparatorLine();
        }
    }

    /// <summary>
    /// A text box with a drop-down list of its items (buttons). Choosing an item or typing
    /// changes Text and raises TextChanged.
    /// </summary>
    public class RibbonComboBox : RibbonItem
    {
        private readonly RibbonItemCollection _items;
        private int _selectedIndex = -1;
        private string _label;
        private int _textAreaWidth = 80;
        private int _maxDropDownItems = 8;
        private bool _syncing;
        private bool _droppingDown;

        public RibbonComboBox()
        {
            _items = new RibbonItemCollection(this, true, delegate
            {
                if (_selectedIndex >= _items.Count || (_selectedIndex >= 0 && _items[_selectedIndex].Text != Text))
                    _selectedIndex = -1;
                if (!_droppingDown)
                    Changed();
            });
        }

        public RibbonItemCollection Items
        {
            get { return _items; }
        }

        internal override IEnumerable<RibbonItem> ChildItems
        {
            get { return _items; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; Changed(); }
        }

        /// <summary>The width of the text part, without the drop-down arrow.</summary>
        public int TextAreaWidth
        {
            get { return _textAreaWidth; }
            set { _textAreaWidth = value; Changed(); }
        }

        public int MaxDropDownItems
        {
            get { return _maxDropDownItems; }
            set { _maxDropDownItems = value; Changed(); }
        }

        /// <summary>
        /// Only stored in this stub: nothing reads it, so the combo box's height and text spacing
        /// stay the same, unlike C1Ribbon, where it sets the space around the text.
        /// </summary>
        public FontPadding FontPadding { get; set; }

        /// <summary>
        /// Only stored in this stub: the drop-down list never shows a sizing grip, unlike C1Ribbon,
        /// which shows one on the list when this is set.
        /// </summary>
        public bool GripHandleVisible { get; set; }

        /// <summary>The chosen item's index, or -1; choosing an item sets Text to its text.</summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < -1 || value >= _items.Count)
                    throw new ArgumentOutOfRangeException("value");
                _selectedIndex = value;
                if (value >= 0)
                    Text = _items[value].Text;
                Changed();
            }
        }

        public RibbonItem SelectedItem
        {
            get { return _selectedIndex < 0 ? null : _items[_selectedIndex]; }
            set { SelectedIndex = value == null ? -1 : _items.IndexOf(value); }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (_selectedIndex >= 0 && _items[_selectedIndex].Text != value)
                    _selectedIndex = -1;
                base.Text = value;
            }
        }

        /// <summary>Called as the list opens; the items may be refilled here.</summary>
        protected virtual void OnDropDown(EventArgs e)
        {
        }

        internal override Control BuildView()
        {
            ItemPanel panel = new ItemPanel(ItemPanel.Mode.Row);
            panel.AutoSize = true;
            Label label = new Label();
            label.AutoSize = true;
            label.ImageAlign = ContentAlignment.MiddleLeft;
            label.TextAlign = ContentAlignment.MiddleRight;
            ComboBox combo = new ComboBox();
            combo.DrawMode = DrawMode.OwnerDrawFixed;
            combo.ItemHeight = 18;
            combo.DrawItem += delegate(object s, WinForms.DrawItemEventArgs e) { DrawListItem(combo, e); };
            combo.TextChanged += delegate
            {
                if (_syncing)
                    return;
                int index = combo.SelectedIndex;
                if (index >= 0 && index < _items.Count && _items[index].Text == combo.Text && !(_items[index] is RibbonLabel))
                    SelectedIndex = index;
                else
                    Text = combo.Text;
            };
            combo.SelectionChangeCommitted += delegate
            {
                int index = combo.SelectedIndex;
                if (_syncing || index < 0 || index >= _items.Count)
                    return;
                if (_items[index] is RibbonLabel)
                {
                    Changed();
                    return;
                }
                SelectedIndex = index;
                _items[index].PerformClick();
            };
            bool reopening = false;
            combo.DropDown += delegate
            {
                if (reopening)
                {
                    reopening = false;
                    return;
                }
                bool wasEmpty = combo.Items.Count == 0;
                _droppingDown = true;
                try { OnDropDown(EventArgs.Empty); }
                finally { _droppingDown = false; }
                Changed();
                // Mono's combo box does not open a list that was empty when the user clicked,
                // so a list filled just now is opened again.
                if (wasEmpty && combo.Items.Count > 0)
                    combo.BeginInvoke((MethodInvoker)delegate
                    {
                        reopening = true;
                        combo.DroppedDown = false;
                        combo.DroppedDown = true;
                    });
            };
            panel.Controls.Add(label);
            panel.Controls.Add(combo);
            return panel;
        }

        private void DrawListItem(ComboBox combo, WinForms.DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= _items.Count)
                return;
            RibbonButton button = _items[e.Index] as RibbonButton;
            if (button != null && button.OwnerDraw)
            {
                button.OnDrawItem(new DrawItemEventArgs(e.Graphics, e.Bounds, e.ForeColor, e.BackColor));
                return;
            }
            if (_items[e.Index] is RibbonLabel)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
                using (Font bold = new Font(e.Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, _items[e.Index].Text, bold, e.Bounds, SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                return;
            }
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, _items[e.Index].Text, e.Font, e.Bounds, e.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            Label label = (Label)view.Controls[0];
            ComboBox combo = (ComboBox)view.Controls[1];
            _syncing = true;
            try
            {
                label.Text = _label;
                label.Image = SmallImage;
                label.Padding = new Padding(SmallImage == null ? 0 : SmallImage.Width + 2, 0, 0, 0);
                label.Visible = !string.IsNullOrEmpty(_label) || SmallImage != null;
                combo.Width = _textAreaWidth + 20;
                combo.MaxDropDownItems = Math.Max(1, _maxDropDownItems);
                if (Font != null)
                    combo.Font = Font;
                bool same = combo.Items.Count == _items.Count;
                for (int i = 0; same && i < _items.Count; i++)
                    same = (string)combo.Items[i] == _items[i].Text;
                if (!same)
                {
                    combo.BeginUpdate();
                    combo.Items.Clear();
                    int width = combo.Width;
                    for (int i = 0; i < _items.Count; i++)
                    {
                        combo.Items.Add(_items[i].Text);
                        RibbonButton button = _items[i] as RibbonButton;
                        if (button != null && button.OwnerDraw)
                        {
                            MeasureItemEventArgs m = new MeasureItemEventArgs(width);
                            button.OnMeasureItem(m);
                            width = Math.Max(width, m.ItemWidth);
                        }
                    }
                    combo.DropDownWidth = width;
                    combo.EndUpdate();
                }
                if (combo.SelectedIndex != _selectedIndex)
                    combo.SelectedIndex = _selectedIndex;
                if (combo.Text != Text)
                    combo.Text = Text;
            }
            finally
            {
                _syncing = false;
            }
        }
    }

    /// <summary>A button showing its colour; it drops a palette down and raises SelectedColorChanged.</summary>
    public class RibbonColorPicker : RibbonItem
    {
        private static readonly Color[] Palette =
        {
            Color.Black, Color.DimGray, Color.Gray, Color.DarkGray, Color.Silver, Color.LightGray, Color.Gainsboro, Color.White,
            Color.Maroon, Color.DarkRed, Color.Red, Color.OrangeRed, Color.Orange, Color.Gold, Color.Yellow, Color.LightYellow,
            Color.DarkGreen, Color.Green, Color.ForestGreen, Color.LimeGreen, Color.Lime, Color.YellowGreen, Color.PaleGreen, Color.Honeydew,
            Color.Navy, Color.DarkBlue, Color.Blue, Color.RoyalBlue, Color.DodgerBlue, Color.DeepSkyBlue, Color.SkyBlue, Color.AliceBlue,
            Color.Indigo, Color.Purple, Color.DarkViolet, Color.Magenta, Color.Violet, Color.HotPink, Color.Pink, Color.Lavender,
        };

        private Color _color = Color.Empty;

        public event EventHandler SelectedColorChanged;

        public Color Color
        {
            get { return _color; }
            set
            {
                if (_color == value)
                    return;
                _color = value;
                Changed();
                if (SelectedColorChanged != null)
                    SelectedColorChanged(this, EventArgs.Empty);
            }
        }

        internal override Control BuildView()
        {
            Button button = new Button();
            RibbonButton.Style(button);
            button.MinimumSize = new Size(30, 22);
            button.Paint += delegate(object s, PaintEventArgs e)
            {
                using (Brush b = new SolidBrush(_color.IsEmpty ? Color.Transparent : _color))
                    e.Graphics.FillRectangle(b, 3, button.Height - 6, button.Width - 6, 4);
            };
            button.Click += delegate
            {
                PerformClick();
                Popup popup = null;
                FlowLayoutPanel grid = new FlowLayoutPanel();
                grid.Font = button.Font;
                grid.Size = new Size(8 * 20 + 4, 5 * 20 + 30);
                foreach (Color c in Palette)
                {
                    Color chosen = c;
                    Button swatch = new Button();
                    swatch.FlatStyle = FlatStyle.Flat;
                    swatch.BackColor = c;
                    swatch.Size = new Size(16, 16);
                    swatch.Margin = new Padding(2);
                    swatch.Click += delegate { popup.Close(); Color = chosen; };
                    grid.Controls.Add(swatch);
                }
                Button more = new Button();
                more.Text = "More Colors...";
                more.AutoSize = true;
                more.Click += delegate
                {
                    popup.Close();
                    using (ColorDialog dialog = new ColorDialog())
                    {
                        dialog.Color = _color;
                        if (dialog.ShowDialog() == DialogResult.OK)
                            Color = dialog.Color;
                    }
                };
                grid.Controls.Add(more);
                popup = new Popup(grid);
                popup.Show(button, new Point(0, button.Height));
            };
            return button;
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            ((Button)view).Image = SmallImage;
            view.Invalidate();
        }
    }

    /// <summary>A slider; moving it sets Value and raises Scroll.</summary>
    public class RibbonTrackBar : RibbonItem
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private int _stepFrequency = 1;
        private int _tickFrequency = 10;

        public event EventHandler Scroll;

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; if (_value < value) _value = value; Changed(); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; if (_value > value) _value = value; Changed(); }
        }

        public int Value
        {
            get { return _value; }
            set { _value = Math.Max(_minimum, Math.Min(_maximum, value)); Changed(); }
        }

        public int StepFrequency
        {
            get { return _stepFrequency; }
            set { _stepFrequency = value; Changed(); }
        }

        public int TickFrequency
        {
            get { return _tickFrequency; }
            set { _tickFrequency = value; Changed(); }
        }

        internal override Control BuildView()
        {
            TrackBar bar = new TrackBar();
            bar.AutoSize = false;
            bar.Size = new Size(100, 22);
            bar.TickStyle = TickStyle.None;
            bar.Scroll += delegate
            {
                _value = bar.Value;
                if (Scroll != null)
                    Scroll(this, EventArgs.Empty);
            };
            return bar;
        }

        internal override void SyncView(Control view)
        {
            base.SyncView(view);
            TrackBar bar = (TrackBar)view;
            bar.Minimum = Math.Min(_minimum, bar.Minimum);
            bar.Maximum = _maximum;
            bar.Minimum = _minimum;
            bar.SmallChange = _stepFrequency;
            bar.LargeChange = _stepFrequency;
            bar.TickFrequency = _tickFrequency;
            bar.Value = _value;
        }
    }
}
