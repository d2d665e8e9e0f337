/*
 * Hosts a CSS text editor beside a line-number label and keeps the numbers aligned as the text
 * scrolls, resizes or changes. User edits restart a 300 ms timer, so CssTextChanged fires once
 * after typing pauses. Programmatic changes go through the Text setter, whose ShouldRaiseEvent
 * flag suppresses that timer. Callers locate a rule by selector text and occurrence count to
 * scroll to it or replace its declaration block. The same selector search drives both operations,
 * and the result is always the start of the matching line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ThemeBuilder.Properties;

namespace ThemeBuilder.UserControls
{
    public partial class NumberedRichTextBox : UserControl
    {
        /// <summary>
        /// Debounce timer: every text change restarts it, and its tick raises CssTextChanged once.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// While false, TextChanged and VScroll handling are skipped so programmatic edits and
        /// scrolls do not echo back.
        /// </summary>
        private bool _shouldRaiseEvent = true;

        /// <summary>
        /// Text at the last highlight pass; lets ScrollToLine skip highlighting when nothing
        /// changed.
        /// </summary>
        private string _oldHighlightText = string.Empty;

        #region Constructor

        public NumberedRichTextBox()
        {
            this.InitializeComponent();
            this._timer = new Timer();
            this._timer.Tick += this.timer_Tick;
            this._timer.Interval = 300;
            this.rTextBox.HookHighlightWithText = false;
            this.rTextBox.AcceptsTab = true;
            // Enter also queues a Tab keystroke; since AcceptsTab is set, the box takes it as a
            // tab character rather than moving focus.
            this.rTextBox.KeyDown += this.rTextBox_KeyDown;
            this.rTextBox.SelectionChanged += new EventHandler(rTextBox_SelectionChanged);
            this.rTextBox.SizeChanged += new EventHandler(rTextBox_SizeChanged);
            this.numberLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
        }
        #endregion

        #region Properties

        internal RichTextBox RichTextBox
        {
            get
            {
                return this.rTextBox;
            }
        }

        /// <summary>
        /// Hides UserControl.Text. The setter suppresses TextChanged handling, so replacements made
        /// here never start the timer or raise CssTextChanged.
        /// </summary>
        internal string Text
        {
            get
            {
                return this.rTextBox.Text;
            }
            set
            {
                this.ShouldRaiseEvent = false;
                this.rTextBox.Text = value;
                this.ShouldRaiseEvent = true;
            }
        }

        private bool ShouldRaiseEvent
        {
            get
            {
                return this._shouldRaiseEvent;
            }
            set
            {
                this._shouldRaiseEvent = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Forwarded for every selection change, including ones caused by ScrollToLine, because it
        /// is not gated by ShouldRaiseEvent.
        /// </summary>
        internal event EventHandler SelectionChanged;

        /// <summary>
        /// Raised from timer_Tick with the timer as sender, once per pause in editing.
        /// </summary>
        internal event EventHandler CssTextChanged;

        #endregion

        #region Methods

        internal void LoadFile(string fileName)
        {
            try
            {
                string cssText = System.IO.File.ReadAllText(fileName, System.Text.Encoding.UTF8);
                // Assigns the inner box directly, not this.Text, so CssTextChanged follows about
                // 300 ms after a load.
                rTextBox.Text = cssText;
            }
            catch
            {
                // Failures are reported from path segments. Example: C:\Work\Site\style.css splits
                // into C:, Work, Site and style.css, giving fileName1 Site and projectName Work.
                // Paths with fewer than three segments return with nothing shown.
                string[] filePathItems = fileName.Split(new char[] { '\\' });

                string message = string.Empty;
                if (filePathItems.Length < 3)
                {
                    message = "The specified file path is not valid, please check with it.";
                    return;
                }

                string fileName1 = filePathItems[filePathItems.Length - 2];
                string projectName = filePathItems[filePathItems.Length - 3];

                message = string.Format(Resources.MsgCannotLoadCss, fileName1, projectName);
                MessageBox.Show(message, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        internal void SaveFile(string fileName)
        {
            string cssText = rTextBox.Text;
            // Nothing is caught here, so write failures reach the caller.
            System.IO.File.WriteAllText(fileName, cssText, System.Text.Encoding.UTF8);
        }

        internal void ScrollToLine(string realSelector, int sameSelectorCount)
        {
            int charIndex = GetCharIndexBySelector(realSelector, sameSelectorCount);
            if (charIndex == -1)
            {
                return;
            }

            // Scrolling by caret would trigger VScroll, so it is suppressed and the numbers are
            // refreshed directly afterwards.
            this.ShouldRaiseEvent = false;
            rTextBox.SelectionStart = charIndex;
            rTextBox.ScrollToCaret();
            this.ShouldRaiseEvent = true;
            UpdateNumberLabel();
            if (!_oldHighlightText.Equals(rTextBox.Text))
            {
                this.rTextBox.HighlightRichTextBox();
                _oldHighlightText = rTextBox.Text;
            }
        }
        #endregion

        #region Methods for operating with css text

        /// <summary>
        /// Replaces the declaration block of the count-th rule for realSelector; returns without
        /// change when that rule is not found.
        /// </summary>
        internal void UpdateCssText(string realSelector, int count, string cssText)
        {
            int startIndex = GetCharIndexBySelector(realSelector, count);
            if (startIndex == -1)
            {
                return;
            }

            // Takes the first { after the line start and the first } after it; the text between
            // line start and { is the selector list.
            int endIndex = Text.IndexOf('{', startIndex);
            int endIndex2 = Text.IndexOf('}', endIndex);
            string oldCssText = Text.Substring(endIndex + 1, endIndex2 - endIndex - 1);
            string selectorsText = Text.Substring(startIndex, endIndex - startIndex);
            string[] selectors = selectorsText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            StringBuilder builder = new StringBuilder();

            // Grouped selector: the rule is split in two. Example: a, b { x } updated for b with y
            // becomes b, a new line, {y}, a blank line, then a followed by the original { x }.
            if (selectors.Length > 1)
            {
                StringBuilder newSelectorBuilder = new StringBuilder();
                for (int i = 0; i < selectors.Length; i++)
                {
                    selectors[i] = selectors[i].Trim(new char[] { '\t', ' ', '\r', '\n' });
                    if (!selectors[i].ToString().Equals(realSelector))
                    {
                        newSelectorBuilder.AppendFormat("{0},\r\n", selectors[i]);
                    }
                }
                builder.Append(Text.Substring(0, startIndex));
                builder.AppendFormat("{0}\r\n{{{1}}}\r\n\r\n", realSelector, cssText);
                // Remove drops the final ",\r\n" (three characters) left after the last remaining
                // selector.
                builder.AppendFormat("{0}\r\n{1}", newSelectorBuilder.ToString().Remove(newSelectorBuilder.Length - 3), Text.Substring(endIndex));
            }
            else
            {
                // Single selector: only the text between { and } is swapped for cssText.
                builder.AppendFormat("{0}{1}{2}", Text.Substring(0, endIndex + 1), cssText, Text.Substring(endIndex2));
            }
            this.Text = builder.ToString();
        }

        /// <summary>       
        /// Get char index by selector
        /// </summary>
        /// <param name="realSelector">selector (not include spaces)</param>
        /// <param name="count">number of same selector, start with 0</param>
        private int GetCharIndexBySelector(string realSelector, int count)
        {
            // An empty selector or count -1 means the top of the text.
            if (realSelector.Equals(string.Empty) || count == -1)
            {
                return 0;
            }

            int index = GetIndexBySelector(realSelector, 0);

            if (index == -1)
            {
                return -1;
            }

            // Each step searches again just past the previous match, so count 2 selects the third
            // occurrence.
            while (count > 0)
            {
                index = GetIndexBySelector(realSelector, index + 1);
                count--;
            }

            // Snaps to the first character of the matching line.
            int lineIndex = rTextBox.GetLineFromCharIndex(index);
            index = rTextBox.GetFirstCharIndexFromLine(lineIndex);
            return index;
        }

        /// <summary>
        /// Accepts a match only if what follows it up to the next { is blank or starts with a
        /// comma. Example: for .btn, .btn-primary { is skipped (-primary remains) but .btn, .x {
        /// matches. Only the text after the match is checked.
        /// </summary>
        private int GetIndexBySelector(string realSelector, int startIndex)
        {
            int index = Text.IndexOf(realSelector, startIndex);
            int startIndex1 = Text.IndexOf('{', index + 1);
            if (index != -1 && startIndex1 != -1)
            {
                string text = Text.Substring(index + realSelector.Length, startIndex1 - index - realSelector.Length);

                text = text.Trim(new char[] { ' ', '\t', '\r', '\n' });
                if (text.Length == 0 || text.StartsWith(","))
                {
                    return index;
                }
                else
                {
                    return GetIndexBySelector(realSelector, index + realSelector.Length);
                }
            }
            return -1;
        }

        /// <summary>
        /// Numbers the lines visible between this control's top-left and bottom-right corners.
        /// </summary>
        private void UpdateNumberLabel()
        {
            Point p = new Point(0, 0);

            int charIndex = rTextBox.GetCharIndexFromPosition(p);

            int topLineIndex = rTextBox.GetLineFromCharIndex(charIndex);

            p.X = ClientRectangle.Width;
            p.Y = ClientRectangle.Height;
            int charIndex1 = rTextBox.GetCharIndexFromPosition(p);
            int bottomLineIndex = rTextBox.GetLineFromCharIndex(charIndex1);

            StringBuilder labelText = new StringBuilder();
            for (int i = topLineIndex; i <= bottomLineIndex + 1; i++)
            {
                labelText.AppendFormat("{0}\n", i + 1);
            }
            numberLabel.Text = labelText.ToString();
        }
        #endregion

        #region RichTextBox events

        private void rTextBox_VScroll(object sender, EventArgs e)
        {
            if (!this.ShouldRaiseEvent)
            {
                return;
            }

            // The first character's Y goes negative when scrolled; the remainder shifts the label
            // by the partial line. Example: Y -50 and a 13 px font give -11.
            int margin = rTextBox.GetPositionFromCharIndex(0).Y % rTextBox.Font.Height;
            this.numberLabel.Location = new Point(0, margin);
            UpdateNumberLabel();
        }

        private void rTextBox_SizeChanged(object sender, EventArgs e)
        {
            UpdateNumberLabel();
        }

        private void rTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!this.ShouldRaiseEvent)
            {
                return;
            }

            // Stopping before starting resets the 300 ms wait on every keystroke.
            if (_timer.Enabled)
            {
                _timer.Stop();
            }

            _timer.Enabled = true;
            _timer.Start();
        }

        private void rTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
        }

        #endregion

        #region Timer events

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopped before raising so one pause gives exactly one CssTextChanged.
            _timer.Stop();
            _timer.Enabled = false;

            if (this.CssTextChanged != null)
            {
                this.CssTextChanged(sender, e);
            }
        }
        #endregion

        void rTextBox_SelectionChanged(object sender, EventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(sender, e);
            }
        }
    }
}
