// Stand-in for C1.Win.C1List (the C1Combo drop-down list): a small replacement built on the
// Windows Forms ComboBox, with only the members ThemeBuilder calls. Items are added with
// AddItem; choosing one changes Text and raises TextChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1List
{
    public enum CellTipEnum { NoCellTips, Floating }

    public enum ComboStyleEnum { DropdownCombo, DropdownList }

    public enum DataModeEnum { Normal, AddItem }

    public enum VisualStyle { Custom, Office2007Blue }

    public class C1Combo : ComboBox, ISupportInitialize
    {
        private ComboStyleEnum _comboStyle = ComboStyleEnum.DropdownCombo;
        private readonly List<Image> _images = new List<Image>();
        private string _lastText = string.Empty;

        public C1Combo()
        {
            AddItemSeparator = ';';
            ComboStyle = ComboStyleEnum.DropdownCombo;
        }

        /// <summary>Adds one row; with a separator in the text only the first column is shown.</summary>
        public void AddItem(string item)
        {
            int cut = item.IndexOf(AddItemSeparator);
            Items.Add(cut < 0 ? item : item.Substring(0, cut));
        }

        public void ClearItems()
        {
            Items.Clear();
        }

        public int ListCount
        {
            get { return Items.Count; }
        }

        public ComboStyleEnum ComboStyle
        {
            get { return _comboStyle; }
            set
            {
                _comboStyle = value;
                DropDownStyle = value == ComboStyleEnum.DropdownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        /// <summary>TextChanged follows each change of the shown text, a new selection included.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (Text == _lastText)
                return;
            _lastText = Text;
            base.OnTextChanged(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            OnTextChanged(EventArgs.Empty);
        }

        public IList<Image> Images
        {
            get { return _images; }
        }

        /// <summary>
        /// Most of these settings are only stored in this stub and change nothing on screen, unlike
        /// C1Combo, where Caption, ColumnHeaders, RowSubDividerColor and VisualStyle change how the
        /// control looks.
        /// </summary>
        public char AddItemSeparator { get; set; }
        public string Caption { get; set; }
        public int CaptionHeight { get; set; }
        public CellTipEnum CellTips { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public int ColumnCaptionHeight { get; set; }
        public int ColumnFooterHeight { get; set; }
        public bool ColumnHeaders { get; set; }
        public int ContentHeight { get; set; }
        public DataModeEnum DataMode { get; set; }
        public Color DeadAreaBackColor { get; set; }
        public Color EditorBackColor { get { return BackColor; } set { BackColor = value; } }
        public Font EditorFont { get { return Font; } set { Font = value; } }
        public Color EditorForeColor { get { return ForeColor; } set { ForeColor = value; } }
        public int EditorHeight { get; set; }
        public bool ExtendRightColumn { get; set; }
        public long MatchEntryTimeout { get; set; }
        public Cursor MouseCursor { get { return Cursor; } set { Cursor = value; } }
        public Color RowSubDividerColor { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public string PropBag { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
