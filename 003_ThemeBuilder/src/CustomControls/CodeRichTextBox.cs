namespace ThemeBuilder.CustomControls {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Highlights rich textbox based on the SyntaxHighlighItem's dictionary.
    /// </summary>
    public class CodeRichTextBox : System.Windows.Forms.RichTextBox {
        /// <summary>
        /// The WM_PASTE.
        /// </summary>
        private const int WM_PASTE = 0x302;
        /// <summary>
        /// The WM_PAINT.
        /// </summary>
        private const int WM_PAINT = 0xF;
        /// <summary>
        /// The WM_CHAR.
        /// </summary>
        private const int WM_CHAR = 0x102;
        /// <summary>
        /// The WM_VSCROLL.
        /// </summary>
        private const int WM_VSCROLL = 0x115;
        /// <summary>
        /// The WM_HSCROLL.
        /// </summary>
        private const int WM_HSCROLL = 0x114;
        /// <summary>
        /// Holds the keywords and their colors.
        /// </summary>
        private List<SyntaxHighlightItem> _dictionary = null;
        private List<SyntaxHighlightSegment> _segments = null;
        private bool _isHighlighting = false;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// When false, setting Text does not recolour the whole text.
        /// </summary>
        bool _hookHighlightWithText = true;
        
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr handle, int msg, int wParam, int lParam);
        #region Constructors
        /// <summary>
        /// Initialize a new instance of CodeRichTextBox.
        /// </summary>
        public CodeRichTextBox() {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25f);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets whether this control is highlighting at this moment.
        /// </summary>
        public bool IsHighlighting {
            get { return _isHighlighting; }
            set { _isHighlighting = value; }
        }
        /// <summary>
        /// Gets or sets the highlight items, each with its patterns and color.
        /// </summary>
        public List<SyntaxHighlightItem> Dictionary {
            get { return _dictionary; }
            set { _dictionary = value; }
        }
        internal List<SyntaxHighlightSegment> Segments {
            get { return _segments; }
            set { _segments = value; }
        }
        internal bool HookHighlightWithText
        {
            get { return _hookHighlightWithText; }
            set { _hookHighlightWithText = value; }
        }
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Recolouring is skipped for empty text and while a pass is already running, which
                // also stops a pass from starting itself again.
                if (!HookHighlightWithText || value.Equals(string.Empty) ||
                    this.IsHighlighting) return;
                this.HighlightRichTextBox();

            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// 获取所有的高亮区域的片断列表。
        /// </summary>
        /// <param name="text"></param>
        protected virtual void CreateSnapshot(string text) {
            foreach (SyntaxHighlightItem item in _dictionary)
            {
                item.FindAllSegments(text);
            }
        }
        /// <summary>
        /// 只高亮当前行
        /// </summary>
        public void HighlightRichTextBox_CurrentLine() {
            string currentLine = RichTextboxHelper.GetCurrentLine(this);
            int currentLineStartIndex = RichTextboxHelper.GetCurrentLineStartIndex(this);
            if (currentLine.Equals(string.Empty))
                return;
            HighlightRichTextBox(this, currentLine, currentLineStartIndex);
        }
        public void HighlightRichTextBox_Selection(string text, int selectionStart) {
            if (text.Equals(string.Empty))
                return;
            this.HighlightRichTextBox(this, text, selectionStart);
        }
        /// <summary>
        /// 高亮当前界面可见区域
        /// </summary>
        public void HighlightRichTextBox_CurrentRegion() {
            // Characters at the top-left and bottom-right corners bound the visible text; the
            // lower corner reads one pixel past the client area.
            Point pmin = new Point(0, 0);
            int minIndex = GetCharIndexFromPosition(pmin);
            Point pmax = new Point();
            pmax.X = ClientRectangle.Width;
            pmax.Y = ClientRectangle.Height;
            int maxIndex = GetCharIndexFromPosition(pmax);
            string text = Text.Substring(minIndex, maxIndex - minIndex);
            if (text.Equals(string.Empty))
                return;
            HighlightRichTextBox(this, text, minIndex);
        }

        /// <summary>
        /// 整个文本重新高亮
        /// </summary>
        public void HighlightRichTextBox() {
            HighlightRichTextBox(this, Text, 0);
        }
        /// <summary>
        /// Highlights key functions according to the syntax highlight dictionary.
        /// </summary>
        /// <param name="rTextBox"></param>
        /// <param name="text"></param>
        /// <param name="start"></param>
        public void HighlightRichTextBox(RichTextBox rTextBox, string text, int start)
        {
            if (Dictionary == null) return;
            IsHighlighting = true;
            // The snapshot is taken before IsHighlighting's effect matters, and segment indexes
            // are relative to text, not to the whole box.
            CreateSnapshot(text);
          

            int selectionStart = rTextBox.SelectionStart;
            int selectionLength = rTextBox.SelectionLength;
            try
            {
                rTextBox.Select(start, text.Length);
                rTextBox.SelectionColor = rTextBox.ForeColor;
                // Items are painted in list order, so where matches overlap, the later item's
                // colour wins.
                foreach (SyntaxHighlightItem item in Dictionary)
                {
                    foreach (SyntaxHighlightSegment seg in item.AllSegments)
                    {
                        rTextBox.Select(seg.Start + start, seg.Length);
                        rTextBox.SelectionColor = item.ForeColor;
                    }
                }

            }
            finally
            {
                rTextBox.SelectionStart = selectionStart;
                rTextBox.SelectionLength = selectionLength;
                IsHighlighting = false;
            }
        }
        #endregion
        #region Overided Methods
        /// <summary>
        /// Adds processing of the WM_PASTE and WN_PAINT messages to restrict repainting
        /// when we are highlighting.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
                case WM_PAINT:
                case WM_HSCROLL:
                case WM_VSCROLL:
                    // While highlighting, paint and scroll messages are swallowed to stop the
                    // selection moves from redrawing the box.
                    if (!IsHighlighting) base.WndProc(ref m);
                    else {
                        m.Result = IntPtr.Zero;
                        return;
                    }
                    break;
                case WM_PASTE: //paste text
                    // Paste is done by hand so only the inserted text is recoloured, instead of
                    // the whole box.
                    int iStart = this.SelectionStart;
                    int iSelectTextLength = 0;
                    string text = Clipboard.GetText();
                    //这里用一个新的RichTextBox类，
                    //来获取插入在光标处的内容，
                     RichTextBox text1 = new RichTextBox();
                    text1.SelectionStart = 0;
                    text1.SelectedText = text;

                    //获取插入的字符串长度
                    iSelectTextLength = text1.Text.Length;

                    this.SelectedText = text;
                    this.SelectionStart = iStart;
                    this.SelectionLength = iSelectTextLength;


                    // Selecting the pasted range first lets SelectedText give exactly the inserted
                    // text, with iStart as its offset.
                    this.HighlightRichTextBox_Selection(this.SelectedText, iStart);

                    return;
                default:
                    base.WndProc(ref m);
                    break;
            }

           
        }
        /// <summary>
        /// Handles Ctrl+V/Shift+Ins pressed events to let this work with the WM_PASTE override.
        /// </summary>
        /// <param name="m"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData) {
            switch (keyData) {
                case Keys.Control | Keys.V:
                case Keys.Shift | Keys.Insert:
                    // The keys are routed to the WM_PASTE handler so keyboard pastes are
                    // recoloured the same way.
                    SendMessage(this.Handle, WM_PASTE, 0, 0);
                    return true;
                default:
                    break;
            }
            return base.ProcessCmdKey(ref m, keyData);
        }

        /// <summary>
        /// Prevents flicker in the vertical scroll.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVScroll(EventArgs e) {
            if (IsHighlighting) return;
            base.OnVScroll(e);
        }
        /// <summary>
        /// Prevents flicker in the selection changed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectionChanged(EventArgs e) {
            if (IsHighlighting) return;
            base.OnSelectionChanged(e);
        }
        private string _text = string.Empty;
        protected override void OnTextChanged(EventArgs e)
        {
            // _text holds the last text seen, so changes that leave the text the same, such as
            // recolouring, do not trigger another pass.
            if (IsHighlighting || _text.Equals(Text)) return;
            _text = Text;
            HighlightRichTextBox_CurrentLine();
            base .OnTextChanged(e);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
