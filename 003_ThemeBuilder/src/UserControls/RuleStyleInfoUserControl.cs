/*
 * Shows a set of CSS rules as editable text in a highlighting rich text box, with one link label
 * per rule placed at the right edge on that rule's selector line, and writes edits back into the
 * rules. InitializeChildControls builds the text through InitializeRichTextBox and then creates
 * the labels; UpdateChildControls rebuilds only the text. ShouldRaiseEvent is turned off while the
 * code rewrites the text itself, so the text and selection handlers ignore those changes. Typing
 * restarts a 300 ms timer, and when it fires, the braces block around the caret is parsed back
 * into its rule. Moving the caret into another block raises SelectedSelectorChanged with that
 * rule's index, and scrolling or resizing moves the labels along with the text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ThemeBuilder.Utilities;
using ThemeBuilder.CssHelper;

namespace ThemeBuilder.UserControls
{
	internal class RuleStyleInfoUserControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer _timer;
		private ArrayList _linkLabels = new ArrayList();
		private RuleStyleInfoCollection _curRuleStyleInfos = new RuleStyleInfoCollection();
		/// <summary>
		/// Starts at 0, so a first caret move into the block of rule 0 raises no
		/// SelectedSelectorChanged.
		/// </summary>
		private int _oldSelectedSelectorIndex;
		/// <summary>
		/// Style index of each block shown in the text, in order, when empty styles are hidden.
		/// </summary>
		private ArrayList _shownStyleIndexes = new ArrayList();
		private bool _shouldRaiseEvent = true;
        /// <summary>
        /// Y position of character 0 at the last vertical scroll; the difference from the new
        /// position is how far the labels move.
        /// </summary>
        private int oldY;
		/// <summary>
		/// Line count when the labels were last placed; TextChanged moves the labels only when this
		/// count changes.
		/// </summary>
		private int _oldLength;
		private System.Windows.Forms.ToolTip toolTip1;
        private ThemeBuilder.CustomControls.CSSHighlighterRichTextBox rTextBox;

		internal event System.Windows.Forms.LinkLabelLinkClickedEventHandler LinkClicked;
		internal event EventHandler SelectionChanged;
		internal event SelectedSelectorChangedEventHandler SelectedSelectorChanged; 
        
		public RuleStyleInfoUserControl()
		{
			// This call is required by the Windows.Forms Designer.

			InitializeComponent();

			rTextBox.SelectionChanged += new System.EventHandler(this.rTextBox_SelectionChanged);
            rTextBox.TextChanged += new EventHandler(rTextBox_TextChanged);
            rTextBox.KeyPress += new KeyPressEventHandler(rTextBox_KeyPress);
            rTextBox.KeyDown += new KeyEventHandler(rTextBox_KeyDown);
            rTextBox.MouseWheel += new MouseEventHandler(rTextBox_MouseWheel);
            rTextBox.AcceptsTab  = true;
            // Without scroll bars the control is sized to fit its text (see
            // InitializeChildControls), and scrolling comes from the parent instead.
            rTextBox.ScrollBars = RichTextBoxScrollBars.None;

			_timer = new System.Windows.Forms.Timer();
			_timer.Tick += new EventHandler(timer_Tick);
			// Parsing waits for 300 ms without text changes, so it does not run on every
			// keystroke.
			_timer.Interval = 300;
		}

		internal RichTextBox RichTextBox
		{
			get
			{
				return this.rTextBox;
			}
		}

		internal string Text
		{
			get
			{
				return rTextBox.Text;
			}
			set
			{
				rTextBox.Text = value;
			}
		}

		internal bool ReadOnly 
		{
			get
			{
				return this.rTextBox.ReadOnly;
			}
			set
			{
				// Setting BackColor explicitly keeps a read-only box from switching to the grey
				// read-only background.
				this.rTextBox.BackColor = SystemColors.Window;
				this.rTextBox.ReadOnly = value;
			}
		}
 
		private RuleStyleInfoCollection CurRuleStyleInfos
		{
			get
			{
				return this._curRuleStyleInfos;
			}
			set
			{
				this._curRuleStyleInfos = value;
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

		#region Public Method
		/// <summary>
		/// Get the rectangle that just fit the content of richtextbox
		/// </summary>
		public Size GetPreferredSize()
		{
			return rTextBox.GetPreferredSize(rTextBox.Size);
		}
		/// <summary>
		/// Initializes the CSS text area.
		/// </summary>
		/// <param name="styles">The styles.</param>
		public bool InitializeRichTextBox(RuleStyleInfoCollection styles, bool shouldShowEmptyStyle, bool isFullRuleStyles)
		{
			// Full mode writes every rule with "key:value;" lines from StyleProperties and leaves
			// _shownStyleIndexes empty. The other mode writes only the keys of
			// TakeEffectProperties and skips rules that have none unless shouldShowEmptyStyle is
			// set.
			StringBuilder builder = new StringBuilder();

			// Maps the start offset of each disabled property to its length, so the text can be
			// struck out after it is placed in the box.
			Hashtable disabledProperties = new Hashtable();
			_shownStyleIndexes = new ArrayList();
			if(isFullRuleStyles)
			{
				for(int i=0; i<styles.Count; i++)
				{
					string realSelector = styles[i].RealSelector; ;
					KeyCollection styleKeyValue = styles[i].StyleProperties;
					builder.AppendFormat("{0}\n{{\n", realSelector);
					for(int j=0; j<styleKeyValue.Keys.Count; j++)
					{
						string key = styleKeyValue.Keys[j] as string;
						string val = styleKeyValue[j] as string;
						builder.AppendFormat("\t{0}:{1};\n", key, val);
					}
					builder.Append("}\n\n");
				}
			}
			else
			{
				for(int i=0; i<styles.Count; i++)
				{
					string realSelector = styles[i].RealSelector; ;
					KeyCollection styleProperties = styles[i].TakeEffectProperties;
					if(styleProperties.Count> 0 || shouldShowEmptyStyle)
					{
						_shownStyleIndexes.Add(i);
						builder.AppendFormat("{0}\n{{\n", realSelector);
						for(int j=0; j<styleProperties.Keys.Count; j++)
						{
							string key = (string)styleProperties.Keys[j]; ;
							builder.AppendFormat("\t{0};\n", key);
							if(!(bool)styleProperties[j])
							{
								// For example, "a\n{\n\tcolor;\n" has length 12; "color;" has
								// length 6, and 12 - 6 - 1 = 5 skips the trailing newline and
								// lands on 'c'.
								disabledProperties.Add(builder.Length - (key.Length+1) - 1, key.Length+1);
							}
						}
						builder.Append("}\n\n");
					}
				}
			}

			// Nothing was appended, for example with no styles or with every style empty and
			// hidden.
			if(builder.Length < 2)
			{
				return false;
			}
			// Removes the "\n\n" that follows the last closing brace.
			builder.Remove(builder.Length-2, 2);
			// Setting the text and the selections would otherwise trigger selector events and
			// start a parse.
			this.ShouldRaiseEvent = false;
			rTextBox.Text = builder.ToString();
			Font f;
			foreach(int selectionStart in disabledProperties.Keys)
			{
				rTextBox.SelectionStart = selectionStart;
				rTextBox.SelectionLength = (int)disabledProperties[selectionStart];
				f = new Font(rTextBox.Font, FontStyle.Strikeout);
				rTextBox.SelectionFont = f;
			}
			rTextBox.DeselectAll();
			this.ShouldRaiseEvent = true;
			return true;
		}

		/// <summary>
		/// Initializes the CSS text area and link labels.
		/// </summary>
		/// <param name="styles">The styles.</param>
		public bool InitializeChildControls(RuleStyleInfoCollection styles, bool shouldShowEmptyStyle, bool isFullRuleStyles)
		{
			CurRuleStyleInfos = styles;

			this.ShouldRaiseEvent = false;
			// Clearing with events off keeps the old rules from being parsed against the empty
			// text.
			rTextBox.Text = string.Empty;
			this.ShouldRaiseEvent = true;

            // Clear also removes the text box, so it is added back and only the old link labels
            // are dropped.
            this.Controls.Clear();
            this.Controls.Add(rTextBox);
            
            bool isRuleStylesInitialized = InitializeRichTextBox(styles, shouldShowEmptyStyle, isFullRuleStyles);
			if(!isRuleStylesInitialized)
			{
				return false;
			}

			// The height fits the whole text, so the control grows instead of scrolling
			// internally.
			this.Height = rTextBox.GetPreferredSize(rTextBox.Size).Height;

			int findedIndex = -1;
			string s = rTextBox.Text;
			this._linkLabels = new ArrayList();

			for(int i=0;i<styles.Count;i++)
			{
				string key = styles.Keys[i].ToString();
				string realSelector = styles[i].RealSelector;
				CSSRuleInfo info = styles.GetCSSRuleInfo(i);

				Hashtable linkData = new Hashtable();
				linkData.Add("FileURL", info.FileURL);
				linkData.Add("RealSelector", realSelector);
				// This dictionary reaches LinkClicked subscribers through Links[0].LinkData.
				linkData.Add("SameSelectorCount", styles.GetSameSelectorNum(key, info.LineNumberInFile));

				// Each search starts just after the previous match, so repeated selectors map to
				// successive occurrences in rule order.
				findedIndex = s.IndexOf(realSelector, findedIndex+1);
                Point position = rTextBox.GetPositionFromCharIndex(findedIndex);

			    LinkLabel lnkLabel = new LinkLabel();
                this.Controls.Add(lnkLabel);
			    lnkLabel.Width = 180;
				lnkLabel.TextAlign = ContentAlignment.MiddleRight;
				lnkLabel.BackColor = this.rTextBox.BackColor;
				lnkLabel.Text = info.GetFileInfo();
                lnkLabel.Links[0].LinkData = linkData;
			    lnkLabel.LinkClicked +=new LinkLabelLinkClickedEventHandler(lnkLabel_LinkClicked);
				lnkLabel.MouseHover += new EventHandler(lnkLabel_MouseHover);
                // Right-aligned inside the text area, at the Y position of the selector's first
                // character.
                lnkLabel.Location = new Point(rTextBox.DisplayRectangle.Width - lnkLabel.Width, position.Y);
				lnkLabel.BringToFront();
				// The tooltip shown on hover reads the URL from Tag.
				lnkLabel.Tag = info.FileURL;
                _linkLabels.Add(lnkLabel);
			}
			// Baseline for the line-count check in rTextBox_TextChanged.
			_oldLength = rTextBox.Lines.Length;
			return true;
		}

		/// <summary>
		/// Updates the CSS text area and link labels.
		/// </summary>
		/// <param name="styles">The styles.</param>
		internal void UpdateChildControls(RuleStyleInfoCollection styles, bool shouldShowEmptyStyle, bool isFullRuleStyles)
		{
			CurRuleStyleInfos = styles;

			bool isRuleStylesInitialized = InitializeRichTextBox(styles, shouldShowEmptyStyle, isFullRuleStyles);
			if(!isRuleStylesInitialized)
			{
				return;
			}

			// Labels are moved only when empty styles are shown; otherwise they stay where they
			// were.
			if(shouldShowEmptyStyle)
			{
                UpdateLinkLabel();
			}
		}

        /// <summary>
        /// Searches each rule's key in order from the previous match and moves label i to that
        /// line, relying on _linkLabels having one label per rule, as built by
        /// InitializeChildControls.
        /// </summary>
        private void UpdateLinkLabel()
        {
            this.Height = rTextBox.GetPreferredSize(rTextBox.Size).Height;

            int findedIndex = -1;

            for (int i = 0; i < CurRuleStyleInfos.Count; i++)
            {
                string key = CurRuleStyleInfos.Keys[i].ToString();
                findedIndex = rTextBox.Text.IndexOf(key, findedIndex + 1);
                Point position = this.rTextBox.GetPositionFromCharIndex(findedIndex);

                LinkLabel lnkLabel = _linkLabels[i] as LinkLabel;
                lnkLabel.Location = new Point(rTextBox.DisplayRectangle.Width - lnkLabel.Width, position.Y);
            }
        }

		internal void Clear()
		{
			// The rule collection and _shownStyleIndexes keep their previous contents.
			rTextBox.Text = string.Empty;
			this.Controls.Clear();
            this.Controls.Add(rTextBox);
			this._linkLabels.Clear();
		}
		#endregion

		#region Event Handling
		private void lnkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(this.LinkClicked != null)
			{
				// Forwards the event with this control as sender; the link data sits in
				// e.Link.LinkData.
				this.LinkClicked(this, e);
			}
		}

		private void lnkLabel_MouseHover(object sender, EventArgs e)
		{
			LinkLabel lnkLabel = sender as LinkLabel;
            string strTag = lnkLabel.Tag as string;
            if (strTag != null)
                toolTip1.SetToolTip(lnkLabel, strTag);
		}

        private void rTextBox_VScroll(object sender, EventArgs e)
        {
            int curY;
            int delta;
            int newY;

            // Character 0 moves up as the text scrolls down. For example, if its Y goes from 0 to
            // -30, delta is -30 and every label moves up 30 pixels.
            Point xPoint = this.rTextBox.GetPositionFromCharIndex(0);
            curY = (int)xPoint.Y;

            delta = curY - oldY;

            oldY = curY;

            foreach (Control c in _linkLabels)
            {
                Point position = c.Location;
                newY = position.Y + delta;

                c.Location = new Point(c.Location.X, newY);
            }
        }

        private void rTextBox_SizeChanged(object sender, EventArgs e)
        {
            foreach (Control c in _linkLabels)
            {
                // Keeps the labels aligned to the right edge when the text area changes width.
                c.Location = new Point(rTextBox.DisplayRectangle.Width - c.Width, c.Location.Y);
            }
        }

        private void rTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Re-raises the wheel event as this control's own MouseWheel for its handlers.
            this.OnMouseWheel(e);
        }

        private void rTextBox_SelectionChanged(object sender, System.EventArgs e)
        {
            if(!this.ShouldRaiseEvent)
            {
                return;
            }
            if(this.SelectionChanged != null)
            {
                // SelectionChanged is passed on for each user caret move, before the selector
                // lookup.
                SelectionChanged(sender, e);
            }

            Hashtable hash = GetSelectorInfoByCharIndex(rTextBox.SelectionStart);
            if(!hash.Contains("Index"))
            {
                return;
            }
            int selectedIndex = (int)hash["Index"];
            // The selector event fires only when the caret lands in a different rule's block.
            if(selectedIndex != _oldSelectedSelectorIndex)
            {
                if(SelectedSelectorChanged != null)
                {
                    SelectedSelectorChangedEventArgs eventArgs = new SelectedSelectorChangedEventArgs(selectedIndex);
                    this.SelectedSelectorChanged(this, eventArgs);
                }
                _oldSelectedSelectorIndex = selectedIndex;
            }
        }

        private void rTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                // Enter sends a Tab keystroke and is not re-raised as this control's KeyDown;
                // other keys are.
                SendKeys.Send("{TAB}");
                return;
            }
            this.OnKeyDown(e);
        }

        private void rTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void rTextBox_TextChanged(object sender, EventArgs e)
        {
            if(!ShouldRaiseEvent)
            {
                return;
            }
            if(this.ReadOnly)
            {
                return;
            }

            // Restarting the timer postpones parsing until the text has been quiet for the full
            // interval.
            if(_timer.Enabled)
            {
                _timer.Stop();
            }
            this._timer.Enabled = true;
            this._timer.Start();

			// Labels are moved only when the number of lines changed.
			if(_oldLength == rTextBox.Lines.Length)
			{
				return;
			}
			_oldLength = rTextBox.Lines.Length;

            this.UpdateLinkLabel();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer makes each pause in typing parse only once.
            this._timer.Stop();
            this._timer.Enabled = false;

            Hashtable hash = GetSelectorInfoByCharIndex(this.rTextBox.SelectionStart);
            if(hash.Contains("CssText") && hash.Contains("Index"))
            {
                CSSProperties style = this.CurRuleStyleInfos[(int)hash["Index"]];
                if(style == null)
                {
                    return;
                }
                // The block text is written back into its rule with CSSView as the source, and the
                // undo history is then cleared.
                style.ParseCssText((string)hash["CssText"], CSSChangedInvoker.CSSView);
                this.rTextBox.ClearUndo();
            }
        }

        private Hashtable GetSelectorInfoByCharIndex(int selectionStart)
        {
            // The result has "CssText" (text between the braces) and "Index" (rule index), or
            // neither when the caret is outside any block.
            Hashtable hash = new Hashtable();
            if(selectionStart == -1)
            {
                return hash;
            }

            string s = rTextBox.Text.Substring(0, selectionStart);
            int start = s.LastIndexOf('{') + 1;
            // No '{' before the caret means it is on the first selector line or before it.
            if(start == 0)
            {
                return hash;
            }

            int end = rTextBox.Text.IndexOf('}', start);
            // The caret lies after the block's closing brace, for example on the next selector
            // line; a missing '}' also gives -1 and ends here.
            if(end < selectionStart)
            {
                return hash;
            }
            
            string cssText = rTextBox.Text.Substring(start, end-start);

            string part = rTextBox.Text.Remove(start);
            // The block number is the count of '{'-separated pieces before the block, minus one.
            // For example, "a\n{\n\tx;\n}\n\nb\n{" splits into two pieces, so it is block 1.
            int index = part.Split(new char[]{'{'}, StringSplitOptions.RemoveEmptyEntries).Length -1;
            if(index >= 0 && index < _shownStyleIndexes.Count)
            {
                // When empty rules were hidden, the block number is mapped to its rule; for
                // example, with [0, 2], block 1 becomes rule 2.
                index = (int)_shownStyleIndexes[index];
            }

            hash.Add("CssText", cssText);
            hash.Add("Index", index);

            return hash;
        }

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.rTextBox = new ThemeBuilder.CustomControls.CSSHighlighterRichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // rTextBox
            // 
            this.rTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rTextBox.Location = new System.Drawing.Point(0, 0);
            this.rTextBox.Name = "rTextBox";
            this.rTextBox.Size = new System.Drawing.Size(426, 135);
            this.rTextBox.TabIndex = 0;
            this.rTextBox.Text = "";
            this.rTextBox.VScroll += new System.EventHandler(this.rTextBox_VScroll);
            this.rTextBox.SizeChanged += new System.EventHandler(this.rTextBox_SizeChanged);
            // 
            // RuleStyleInfoUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rTextBox);
            this.Name = "RuleStyleInfoUserControl";
            this.Size = new System.Drawing.Size(426, 135);
            this.ResumeLayout(false);
        }

		#endregion
	}
}
