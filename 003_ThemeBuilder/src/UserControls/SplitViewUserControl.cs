/*
 * Hosts one CSS file of a visual style in three views: a design browser that renders a page, a
 * code view that edits the file as text, and a split view that shows the browser above a docked
 * panel listing the CSS rules that match the selected element. The constructor loads the page and
 * the file, wires both views, builds the context menu and then picks the starting view. Once the
 * page finishes loading, a CSSParser is built over it, and most style queries, code edits and link
 * handling depend on that parser. Property edits made outside code view are recorded in per-rule
 * undo stacks, and an HSL filter path captures the preview element from the screen, recolors image
 * and CSS files on disk, then reloads the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1List;
using ThemeBuilder.CssHelper;
using ThemeBuilder.Utilities;
using mshtml;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ThemeBuilder.Views;
using ThemeBuilder.CustomControls;
using Triplet = System.Web.UI.Triplet;
using Pair = System.Web.UI.Pair;

namespace ThemeBuilder.UserControls
{
	/// <summary>
	/// Summary description for SplitViewUserControl.
	/// </summary>
	public class SplitViewUserControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Win32 SendMessage, used here only to post vertical scroll commands to the CSS view
		/// panel.
		/// </summary>
		[DllImport("user32.dll")]
		static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		
		/// <summary>
		/// Win32 WM_VSCROLL message id; Scroll passes an SB_* code as wParam (0 line up, 1 line
		/// down, 2 page up, 3 page down, 6 top, 7 bottom).
		/// </summary>
		const int WM_VSCROLL = 0x115;
		
		#region Instance variable
		
		private string			                    _visualStyle		= string.Empty;
		private string			                    _controlName        = string.Empty;
		private string                                  _fileName           = string.Empty;
		/// <summary>
		/// Built again on each CanvasLoadCompleted from the loaded document, and null until the
		/// first load; every parser-backed member depends on it.
		/// </summary>
		private CSSParser			                _parser;
		private bool				                    _readOnly;
		/// <summary>
		/// Rule controls for inherited styles in the order CreateCSSInheritence built them (last
		/// list entry first), so UpdateCSSInheritence can map list positions back to controls.
		/// </summary>
		private ArrayList		                    _ruleStyleControls	= new ArrayList();
		/// <summary>
		/// Per rule style, how many entries at the end of its undo stack are currently undone; a
		/// missing key means 0.
		/// </summary>
		private Hashtable     		                    _undoSteps			= new Hashtable();
		/// <summary>
		/// Per rule style, an ArrayList of Triplet(propertyName, newValue, oldValue) in the order
		/// the edits were made.
		/// </summary>
		private KeyCollection 		                    _undoStacks			= new KeyCollection();
		/// <summary>
		/// The CSS view tab page after the user closes it, kept so ResetCSSView can add it back;
		/// null while the page is shown.
		/// </summary>
		private C1DockingTabPage _cssViewTabPage;

		#endregion

		/// <summary>
		/// Parameterless constructor that builds no child controls, so most members here fail on an
		/// instance made this way.
		/// </summary>
		public SplitViewUserControl()
		{
		}

		public SplitViewUserControl(ViewMode viewMode,
			string visualStyle, string controlName, Uri url, string fileName, bool readOnly)
		{
			// Must run first, since every later step touches the child controls it creates.
			InitializeComponent();

			// Name values are stored before the views start, because InitializeSplitView puts
			// ControlName in the tab caption and the canvas-load handler passes both names to the
			// parser.
			VisualStyle	= visualStyle;
			ControlName = controlName;
            _readOnly = readOnly;
            FileName = fileName;
            
            InitializeDesignView(url);
            // With an empty file name the code view stays empty and its change and selection
            // events are never wired.
            InitializeCodeView(fileName);

			InitializeSplitView();
						
			// Each entry is a Hashtable consumed by CreateContextMenu; none of these three asks
			// for a delimiter.
			ArrayList contextMenuItems = new ArrayList();
             
             contextMenuItems.Add(CreateDataForCutItem(false));
             contextMenuItems.Add(CreateDataForCopyItem(false));
             contextMenuItems.Add(CreateDataForPasteItem(false));	

			CreateContextMenu(contextMenuItems);
						
			// Sets child visibility last, once both views hold their content.
			SwitchViewMode(viewMode);	
		}
		
		#region Properties

		private CSSParser Parser
        {
        	get
        	{
        		return _parser;
        	}
        	set
        	{
        		_parser = value;
        	}
        }
        private string VisualStyle
		{
			get { return _visualStyle; }
			set { _visualStyle = value; }
		}
		private string ControlName
		{
			get { return _controlName; }
			set { _controlName = value; }
		}
		private string FileName 
		{
			get { return _fileName; }
			set { _fileName = value; }
		}
		/// <summary>
		/// Null until the page has loaded and a parser exists.
		/// </summary>
		internal RuleStyleInfoCollection CurRuleStyles
		{
			get 
			{
				if(Parser == null)
				{
					return null;
				}
				
				return Parser.CurRuleStyles; 
			}
		}	

		
		/// <summary>
		/// The text box that context menu commands and code view undo act on: the rule list's box
		/// in split view, the code editor's in code or design view, and null while the mode is
		/// None.
		/// </summary>
		internal RichTextBox RichTextBox
		{
			get 
			{
				if(this.ViewMode == ViewMode.Split)
				{
					return conRuleStyleInfo.RichTextBox;
				}
				else if(this.ViewMode != ViewMode.None)
				{
					return codeViewRTextBox.RichTextBox; 
				}

				return null;
			}
		}			
		
		private ViewMode _viewMode = ViewMode.None;
		
		internal ViewMode ViewMode
		{
			get
			{
				return _viewMode;
			}
			set
			{
				_viewMode = value;
			}
		}	

		private KeyCollection UndoStacks
        {
        	get
        	{
        		return _undoStacks;
        	}
        }

        private Hashtable UndoSteps
        {
        	get
        	{
        		return _undoSteps;
        	}
        	set
        	{
        		_undoSteps = value;
        	}
        }

		#endregion

		#region Event

		/// <summary>
		/// Relayed from the design browser after the parser has been rebuilt for the new document.
		/// </summary>
		internal event CanvasLoadCompletedEventHandler CanvasLoadCompleted;

		internal event WebBrowserMouseEventHandler WebBrowserMouseMove;

		internal event HtmlElementEventHandler WebBrowserMouseLeave;

		/// <summary>
		/// Raised only for links that point into this control's own CSS file; see OnLinkClicked.
		/// </summary>
		internal event LinkLabelClickedEventHandler LinkClicked;
		
		internal event SelectedSelectorChangedEventHandler SelectedSelectorChanged;
		
		/// <summary>
		/// Raised when a code view edit changes the text the parser holds.
		/// </summary>
		internal event EventHandler CssTextChanged;

		internal event EventHandler SelectionChanged;

		#endregion

		/// <summary>
		/// Opens a view without scrolling the code view to any selector.
		/// </summary>
		internal void SwitchViewMode(ViewMode viewMode)
		{
            SwitchViewMode(viewMode, string.Empty, -1);
		}

        /// <summary>
        /// realSelector and sameSelectorCount are used only in code view, where they are passed to
        /// the editor to scroll to a rule; the text of a selector seen several times is told apart
        /// by sameSelectorCount. For ViewMode.None only the stored mode changes and visibility
        /// stays as it was.
        /// </summary>
        internal void SwitchViewMode(ViewMode viewMode, string realSelector, int sameSelectorCount)
        {
            this.ViewMode = viewMode;
            if (viewMode == ViewMode.Code)
            {
                codeViewRTextBox.Visible = true;
                c1CDCSSView.Visible = false;
                designWebBrowser.Visible = false;

                codeViewRTextBox.ScrollToLine(realSelector, sameSelectorCount);
            }
            else if (viewMode == ViewMode.Design)
            {
                codeViewRTextBox.Visible = false;
                c1CDCSSView.Visible = false;
                designWebBrowser.Visible = true;
            }
            else if (viewMode == ViewMode.Split)
            {
                codeViewRTextBox.Visible = false;
                c1CDCSSView.Visible = true;
                designWebBrowser.Visible = true;
            }
        }
        
        #region Code View Methods and Event Handlers

        /// <summary>
        /// Handlers are attached before LoadFile, so the load itself can raise the change and
        /// selection events.
        /// </summary>
        private void InitializeCodeView(string fileName)
        {
            if (fileName.Equals(string.Empty))
            {
                return;
            }

            codeViewRTextBox.SelectionChanged += new EventHandler(codeViewRTextBox_SelectionChanged);
            codeViewRTextBox.CssTextChanged += new EventHandler(codeViewRTextBox_CssTextChanged);

            codeViewRTextBox.LoadFile(fileName);
        }

        /// <summary>
        /// Pushes the edited text into the parser and, only when the parser's stored text differs
        /// afterward, raises CssTextChanged and writes the editor back to FileName. Before the page
        /// has loaded there is no parser, so nothing is raised or saved here.
        /// </summary>
        private void codeViewRTextBox_CssTextChanged(object sender, EventArgs e)
        {
            string cssText = codeViewRTextBox.Text;

            if (Parser == null)
            {
                return;
            }
            
            // The old text is read before the set so the comparison sees the parser's own form of
            // both texts rather than the raw editor text.
            string oldCssText = Parser.GetStyleSheetText();
            Parser.SetStyleSheetText(cssText);

            if (!oldCssText.Equals(Parser.GetStyleSheetText()))
            {
                codeViewRTextBox_CssTextChanged();
                codeViewRTextBox.SaveFile(FileName);
            }
        }

        private void codeViewRTextBox_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        /// <summary>
        /// Overload without arguments that raises the public CssTextChanged event with this control
        /// as sender.
        /// </summary>
        private void codeViewRTextBox_CssTextChanged()
        {
            if (CssTextChanged != null)
            {
                CssTextChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the text of one rule, chosen by selector and by which occurrence of it, then
        /// saves the editor to disk when a file name is set.
        /// </summary>
        internal void UpdateCssText(string realSelector, int count, string cssText)
        {
            codeViewRTextBox.UpdateCssText(realSelector, count, cssText);

            if (!FileName.Equals(string.Empty))
            {
                codeViewRTextBox.SaveFile(FileName);
            }
        }

        #endregion

        #region Design View Methods And Event Handlers

        /// <summary>
        /// Also run again by Refresh on a new browser instance, so it has to do all the setup and
        /// handler wiring that browser needs.
        /// </summary>
        private void InitializeDesignView(Uri url)
        {
            // Design View
            designWebBrowser.Dock = DockStyle.Fill;
            designWebBrowser.Url = url;
            designWebBrowser.CanvasLoadCompleted += designWebBrowser_CanvasLoadCompleted;
            designWebBrowser.WebBrowserMouseMove += designWebBrowser_WebBrowserMouseMove;
            designWebBrowser.WebBrowserMouseLeave += designWebBrowser_WebBrowserMouseLeave;
        }

        internal HtmlElement GetElementById(string elementId)
        {
            return designWebBrowser.GetElementById(elementId);
        }

        /// <summary>
        /// Builds a tag path from the element up to the root, each ancestor after " &lt; ", and
        /// shows it in the CSS view caption. For a span inside a div inside body inside html the
        /// caption becomes "span &lt; div &lt; body &lt; html".
        /// </summary>
        internal void ShowInspectorBounds(IHTMLElement element)
        {
            if (element == null)
            {
                return;
            }

            StringBuilder inspectorMessage = new StringBuilder();

            inspectorMessage.Append(element.tagName.ToLower());
            IHTMLElement parent = element;
            while (parent.parentElement != null)
            {
                inspectorMessage.AppendFormat(" < {0}", parent.parentElement.tagName.ToLower());
                parent = parent.parentElement;
            }

            UpdateCSSViewText(inspectorMessage.ToString());

            designWebBrowser.ShowInspectorBounds(element);
        }

        internal HtmlDocument GetDocument()
        { 
            return designWebBrowser.Document;
        }

        /// <summary>
        /// Calls page script functions named in a ';'-separated list and returns their results in
        /// the same order. Parameter groups are also ';'-separated and matched by position, each
        /// group split on ',' into string arguments. For names "a;b" and params "1,2", a is called
        /// with ("1","2") and b with none. Empty entries are removed before matching, so "1,2;;3"
        /// gives the second name "3". A null or empty name string returns an empty list.
        /// </summary>
        internal ArrayList InvokeMethod(object oMethodNames, object oMethodParams)
        {
            ArrayList returnValues = new ArrayList();

            string targetStr = oMethodNames as string;
            string labels = oMethodParams as string;

            if (!string.IsNullOrEmpty(targetStr))
            {
                string[] methodNames = targetStr.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
                string[] methodParams = null;

                if (!string.IsNullOrEmpty(labels))
                {
                    methodParams = labels.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                }

                for (int i = 0; i < methodNames.Length; i++)
                {
                    string methodName = methodNames[i];

                    if ((methodParams != null) && (methodParams.Length > i))
                    {
                        string[] strParams = methodParams[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // The string array is passed as object[]; every argument reaches the
                        // script as a string.
                        object[] oParams = strParams;

                        object returnValue = GetDocument().InvokeScript(methodName, oParams);
                        returnValues.Add(returnValue);
                    }
                    else
                    {
                        object returnValue = GetDocument().InvokeScript(methodName);
                        returnValues.Add(returnValue);
                    }
                }
            }

            return returnValues;
        }

        /// <summary>
        /// Raises each event named in the ';'-separated list on the element, in list order; a null
        /// element or empty list does nothing.
        /// </summary>
        internal void InvokeEvent(HtmlElement element, object oEventNames)
        {
            string targetStr = oEventNames as string;

            if ((element != null) && !string.IsNullOrEmpty(targetStr))
            {
                string[] eventNames = targetStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string eventName in eventNames)
                {
                    element.RaiseEvent(eventName);
                }
            }
        }
		
		/// <summary>
		/// These lookups go straight to Parser, which exists only after the page has loaded.
		/// </summary>
		internal RuleStyleInfoCollection GetCSSStylesOnElement(IHTMLElement element)
		{
			return Parser.GetCSSStylesOnElement(element);
		}

		internal RuleStyleInfoCollection GetCSSStylesOnElement(IHTMLElement element, Object pesudoClass)
		{
			return Parser.GetCSSStylesOnElement(element, pesudoClass);
		}

		internal RuleStyleInfoCollection GetCSSStylesByFullSelectorName(string fullSelectorName)
		{
			return Parser.GetCSSStylesByFullSelectorName(fullSelectorName);
		}		
		
		/// <summary>
		/// Collects inheritable styles starting from the element's parent, since the element's own
		/// rules are not inherited; an element with no parent gives an empty list.
		/// </summary>
		internal ArrayList GetAllInheritableCSSStyles(IHTMLElement element, string enabledCSSTextOnChild)
		{
            if (element.parentElement != null)
            {
                return Parser.GetAllInheritableCSSStyles(element.parentElement, enabledCSSTextOnChild);
            }

            return new ArrayList();
		}
		
		/// <summary>
		/// Raises the events under the "AfterInvokeEvent" key of interfaceInfo, if it has one.
		/// </summary>
		internal void ProcessPreNodeAction(HtmlElement element, Hashtable interfaceInfo)
		{
			if(element == null)
			{
				return;
			}
			
			if(interfaceInfo.Contains("AfterInvokeEvent"))
			{
				InvokeEvent(element, interfaceInfo["AfterInvokeEvent"]);						
			}
		}

		/// <summary>
		/// Raises "BeforeInvokeEvent" events first, then "InvokeEvent" events, when those keys are
		/// present.
		/// </summary>
		internal void ProcessNodeAction(HtmlElement element, Hashtable interfaceInfo)
		{
			if(element == null)
			{
				return;
			}
			
			if(interfaceInfo.Contains("BeforeInvokeEvent"))
			{
				InvokeEvent(element, interfaceInfo["BeforeInvokeEvent"]);						
			}
			
			if(interfaceInfo.Contains("InvokeEvent"))
			{
				InvokeEvent(element, interfaceInfo["InvokeEvent"]);						
			}
		}

		/// <summary>
		/// Raises the events stored under any caller-chosen key; a missing key or null element does
		/// nothing.
		/// </summary>
		internal void FireElementEvent(HtmlElement element, Hashtable interfaceInfo, string eventNameKey)
		{
			if(element == null)
			{
				return;
			}
			
			if(interfaceInfo.Contains(eventNameKey))
			{
				InvokeEvent(element, interfaceInfo[eventNameKey]);						
			}
		}

		private void designWebBrowser_CanvasLoadCompleted(object sender, CanvasLoadCompletedEventArgs e)
		{
			// A new parser replaces the old one on each load, so results taken from a previous
			// parser no longer match the current document.
			Parser = new CSSParser(e.Document, FoxyVSDHelper.PagesPath, FoxyVSDHelper.VirtualWebSiteName, ControlName, VisualStyle);
            
            // Listeners are told only after Parser is set, so they can query styles right away.
            if (CanvasLoadCompleted != null)
			{
				CanvasLoadCompleted(this, e);
			}
		}

		private void designWebBrowser_WebBrowserMouseMove(object sender, WebBrowserMouseEventArgs eArgs)
		{
            if (WebBrowserMouseMove != null)
            {
                WebBrowserMouseMove(sender, eArgs);
            }
		}

		private void designWebBrowser_WebBrowserMouseLeave(object sender, HtmlElementEventArgs e)
		{
            if (WebBrowserMouseLeave != null)
            {
                WebBrowserMouseLeave(sender, e);
            }
		}

        /// <summary>
        /// Passes the zoom value to the design browser unchanged.
        /// </summary>
        internal void ZoomWebBrowser(int value)
        {
            designWebBrowser.ZoomWebBrowser(value);
        }

        /// <summary>
        /// 解决XP下不能刷新的问题。
        /// </summary>
        internal void Refresh()
        {
            // On Windows versions with major version below 6 the browser control is disposed and a
            // new one is built at the same URL instead of being refreshed in place.
            if (Environment.OSVersion.Version.Major < 6)
            {                
                Uri url = designWebBrowser.Url;
                designWebBrowser.Dispose();

                designWebBrowser = new DesignWebBrowser();

                this.Controls.Add(designWebBrowser);
                // Child index 1 puts the new browser back in the z-order slot the designer gave
                // it, behind filterPreview1 at index 0, so the filter preview can still cover it.
                this.Controls.SetChildIndex(designWebBrowser, 1);
                InitializeDesignView(url);
            }
            else
            {
                // When refresh the whole browser, delete the cache files silently
                ThemeBuilder.Utilities.DeleteCache.ClearCache();
                // This branch keeps the same browser instance and its handlers.
                designWebBrowser.Refresh();
            }
        }
		
		#endregion

		#region CSS View Methods and Event Handlers

		/// <summary>
		/// Wires the rule list's events to the handlers that relay them out, and records closed tab
		/// pages so ResetCSSView can restore them.
		/// </summary>
		private void InitializeSplitView()
		{
			conRuleStyleInfo.SelectionChanged += new EventHandler(conRuleStyleInfo_SelectionChanged);
			conRuleStyleInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
			conRuleStyleInfo.SelectedSelectorChanged += new SelectedSelectorChangedEventHandler(conRuleStyleInfo_SelectedSelectorChanged);
			conRuleStyleInfo.MouseWheel += new MouseEventHandler(conRuleStyleInfo_MouseWheel);
            conRuleStyleInfo.KeyDown += new KeyEventHandler(conRuleStyleInfo_KeyDown);
			
            c1DockingTabPage1.Text = string.Format("CSS View - {0}", ControlName);
            c1CSSView.TabPageClosed += new TabPageEventHandler(c1CSSView_TabPageClosed);
		}      

		/// <summary>
		/// The caption is replaced outright; ShowInspectorBounds uses it for the element path.
		/// </summary>
		internal void UpdateCSSViewText(string curInterfaceNode)
        {
            c1DockingTabPage1.Text = string.Format("CSS View - {0}", curInterfaceNode);
        }	

		/// <summary>
		/// Fills the rule list for the current element in edit mode, then either builds expanders
		/// for inherited styles above it or shows the rule list alone.
		/// </summary>
		internal void FillCSSView(RuleStyleInfoCollection ruleStyleInfos,
			ArrayList inheritableCSSStyleInfos, bool isFullRuleStyles)
		{
			RichTextBox rtb = conRuleStyleInfo.RichTextBox;

			conRuleStyleInfo.ReadOnly = false;
			conRuleStyleInfo.InitializeChildControls(ruleStyleInfos, true, isFullRuleStyles);
            
			// inheritableCSSStyleInfos is read without a null check here, unlike in UpdateCSSView.
			if (inheritableCSSStyleInfos.Count > 0)
            {
                CreateCSSInheritence(inheritableCSSStyleInfos);
            }
            else 
            {
                pnlCSSView.Controls.Clear();
                pnlCSSView.Controls.Add(conRuleStyleInfo);
            }

			// The pixel Y of the second line's first character is the height of one text line, so
			// one scroll arrow step moves the panel by about one line. With a single line there is
			// no such offset and the step is left as it was.
			if (rtb.Lines.Length > 1)
			{
				pnlCSSView.VerticalScroll.SmallChange = 
					rtb.GetPositionFromCharIndex(rtb.GetFirstCharIndexFromLine(1)).Y;
			}
		}

		/// <summary>
		/// Shows the code editor's whole text read-only in the rule list's text box, with all other
		/// rule controls removed.
		/// </summary>
		internal void FillCSSView(bool isFullRuleStyles)
		{
			RichTextBox rtb = conRuleStyleInfo.RichTextBox;
			
			pnlCSSView.Controls.Clear();
			pnlCSSView.Controls.Add(conRuleStyleInfo);
			conRuleStyleInfo.Controls.Clear();
			conRuleStyleInfo.Controls.Add(rtb);
            conRuleStyleInfo.Text = codeViewRTextBox.Text;
		    conRuleStyleInfo.ReadOnly = true;

			if (rtb.Lines.Length > 1)
			{
				pnlCSSView.VerticalScroll.SmallChange = 
					rtb.GetPositionFromCharIndex(rtb.GetFirstCharIndexFromLine(1)).Y;
			}
		}

		/// <summary>
		/// Updates the existing rule controls in place instead of rebuilding them; inherited
		/// controls are updated only when a non-empty list is given.
		/// </summary>
		internal void UpdateCSSView(RuleStyleInfoCollection ruleStyleInfos,
			ArrayList inheritableCSSStyleInfos, bool isFullRuleStyles)
		{
			conRuleStyleInfo.UpdateChildControls(ruleStyleInfos, true, isFullRuleStyles);

			if ((inheritableCSSStyleInfos != null) && (inheritableCSSStyleInfos.Count > 0))
			{
				UpdateCSSInheritence(inheritableCSSStyleInfos);
			}
		}

		/// <summary>
		/// Leaves the panel holding only the emptied rule list, dropping any inherited-style
		/// expanders.
		/// </summary>
		internal void ClearCSSView()
		{
			conRuleStyleInfo.Clear();
			pnlCSSView.Controls.Clear();
			pnlCSSView.Controls.Add(conRuleStyleInfo);
		}
		
		/// <summary>
		/// Brings the CSS view back after the user closed its tab, hid it, or dragged its parent to
		/// zero height.
		/// </summary>
		internal void ResetCSSView()
		{
			if(_cssViewTabPage != null)
			{
				c1CSSView.TabPages.Add(_cssViewTabPage);
				_cssViewTabPage = null;
			}
			
			if(c1CSSView.Visible == false)
			{
				c1CSSView.Show();
			}
			
			if(c1CSSView.Parent != null &&
			   c1CSSView.Parent.Height == 0)
			{
				// 231 matches the dock height set in InitializeComponent.
				c1CSSView.Parent. Height = 231;
			}
		}
		private void conRuleStyleInfo_SelectionChanged(object sender, EventArgs e)
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(sender, e);
			}
		}
		
		private void conRuleStyleInfo_SelectedSelectorChanged(object sender,
			SelectedSelectorChangedEventArgs eArgs)
		{
			if (SelectedSelectorChanged != null)
			{
				SelectedSelectorChanged(sender, eArgs);
			}
		}
		
		/// <summary>
		/// A negative Delta means the wheel turned toward the user, which maps to a line-down
		/// scroll (1); anything else scrolls a line up (0).
		/// </summary>
		private void conRuleStyleInfo_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int param = 0;
			if(e.Delta < 0)
			{
				param = 1;
			}
			
			// The panel is scrolled instead of the text box, because the rule list grows to full
			// height inside the scrolling panel.
			Scroll(param);
		}
		
		/// <summary>
		/// Keeps the caret line in sight while arrowing through the rule list inside the scrolling
		/// panel, and maps Page Down, Page Up, Home and End to panel scroll commands.
		/// </summary>
		private void conRuleStyleInfo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		    if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
		    {
		        RichTextBox rtb = conRuleStyleInfo.RichTextBox;
				
		        int charIndex = rtb.SelectionStart;
		        int selecteLine = rtb.GetLineFromCharIndex(charIndex);
		    	
		        int nextLine = 0;
		        if (e.KeyCode == Keys.Down)
		    	{
		    	    nextLine = selecteLine + 1;
		    	}
		        else if (e.KeyCode == Keys.Up)
		    	{
		    	    nextLine = selecteLine - 1;
		    	}
		    							
		        if(nextLine < 0)
		        {
		    		nextLine = 0;
		    	}
		    	else if(nextLine >= rtb.Lines.Length)
		    	{
		    		nextLine = rtb.Lines.Length - 1;
		    		Scroll(1);
		    		return;
		    	}
		    	
		    	Point p = rtb.GetPositionFromCharIndex(rtb.GetFirstCharIndexFromLine(nextLine));
		    	// AutoScrollPosition.Y is zero or negative, so adding it gives the line's Y inside
		    	// the visible part of the panel. With the line at 300 and the panel scrolled by
		    	// 250 this gives 50.
		    	int startScrollCmgY = p.Y + pnlCSSView.AutoScrollPosition.Y;
		    	if(startScrollCmgY >= pnlCSSView.Height)
		    	{
		            Scroll(1);
		            return;
		        }
		    	else if(startScrollCmgY < 0)
		    	{
		    	    Scroll(0);
		    	    // If the target line is more than one line height above the view, for example
		    	    // -20 with a step of 16, the key is marked handled so the caret does not move
		    	    // while the panel scrolls up.
		    	    if(startScrollCmgY < (-1 * pnlCSSView.VerticalScroll.SmallChange))
		    	    {
		                e.Handled = true;
		                return;
		            }
		        }
		    }
		    else if (e.KeyCode == Keys.Next)
		    {
		        Scroll(3);
		    }
		    else if (e.KeyCode == Keys.Prior)
		    {
		        Scroll(2);
		    }
		    else if (e.KeyCode == Keys.Home)
		    {
		        Scroll(6);
		    }
		    else if (e.KeyCode == Keys.End)
		    {
		        Scroll(7);
		    }
		}
		private void Scroll(int param)
		{
			SendMessage(pnlCSSView.Handle, WM_VSCROLL, param, 0);
		}
		
		/// <summary>
		/// Link data is a Hashtable with FileURL, RealSelector and SameSelectorCount. For
		/// "/site/Style1/Button/styles.css" the segments are site, Style1, Button and styles.css;
		/// "Style1" is compared with VisualStyle and "Button" with ControlName, both ignoring case.
		/// LinkClicked is raised only when both match; paths with fewer than three segments are
		/// ignored.
		/// </summary>
		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Hashtable fileInfo = e.Link.LinkData as Hashtable;
			string strFilePath = (string)fileInfo["FileURL"];
			string realSelector = (string)fileInfo["RealSelector"];
			int sameSelectorCount = (int)fileInfo["SameSelectorCount"];
			
			string[] filePathItems = strFilePath.Split(new char[]{'/'},
				StringSplitOptions.RemoveEmptyEntries);
			
			if(filePathItems.Length < 3)
			{
				return;
			}

			string virtualWebSiteName = filePathItems[filePathItems.Length - 3];
			string visualStyleNameInCSSFile = filePathItems[filePathItems.Length - 2];

			if (!string.IsNullOrEmpty(strFilePath)
				&& VisualStyle.Equals(virtualWebSiteName,StringComparison.CurrentCultureIgnoreCase)
				&& ControlName.Equals(visualStyleNameInCSSFile,StringComparison.CurrentCultureIgnoreCase))
			{			
				if(LinkClicked != null)
				{
					LinkLabelClickedEventArgs lArgs = new LinkLabelClickedEventArgs(realSelector, sameSelectorCount);
					LinkClicked(this, lArgs);
				}				
			}    
        }
        
		/// <summary>
		/// Only stores the closed page; ResetCSSView adds it back.
		/// </summary>
		private void c1CSSView_TabPageClosed(object sender, TabPageEventArgs e)
		{
			_cssViewTabPage = e.TabPage;
		}
	
		#region CSS inheritence	
		/// <summary>
		/// Clears the panel, then walks the inherited list from its last entry to its first,
		/// building a read-only rule control inside a top-docked expander for each entry whose
		/// controls initialize. The rule list itself is added back last.
		/// </summary>
		private void CreateCSSInheritence(ArrayList inheritableCSSStyleInfos)
		{
			
			pnlCSSView.Controls.Clear();
			_ruleStyleControls.Clear();

			for (int i = inheritableCSSStyleInfos.Count - 1; i >= 0; i--)
			{
				RuleStyleInfoCollection ruleStyleInfo = inheritableCSSStyleInfos[i] as RuleStyleInfoCollection;
				
				if (ruleStyleInfo.Count >= 1)
				{
					RuleStyleInfoUserControl tabPage = new RuleStyleInfoUserControl();
					bool ruleStyleInfoControl = tabPage.InitializeChildControls(ruleStyleInfo, false, false);

					if (ruleStyleInfoControl)
					{
						Expander expander = new Expander();

						expander.Dock = DockStyle.Top;
						pnlCSSView.Controls.Add(expander);		
						tabPage.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
						                        
						tabPage.Location = new Point(0, expander.HeaderHeight);
						tabPage.Dock = DockStyle.Fill;						
						tabPage.ReadOnly = true;
						_ruleStyleControls.Add(tabPage);
						expander.Controls.Add(tabPage);
						
						// The caption takes the first rule key's text after its last space and
						// makes sure it starts with a dot. For key "div .title" on a DIV with id
						// "main" the caption is "Inherited from div#main.title"; without an id it
						// is "Inherited from div.title".
						string pinfo = ruleStyleInfo.Keys[0].ToString();
						pinfo = pinfo.Substring(pinfo.LastIndexOf(" ") + 1);
						if (!pinfo.StartsWith("."))
						{
							pinfo = string.Format(".{0}", pinfo);
						}
						
						if (ruleStyleInfo.Element != null)
						{
							if (string.IsNullOrEmpty(ruleStyleInfo.Element.id))
							{
								pinfo = string.Format("Inherited from {0}{1}", ruleStyleInfo.Element.tagName.ToLower(), pinfo);
							}
							else
							{
								pinfo = string.Format("Inherited from {0}#{1}{2}", ruleStyleInfo.Element.tagName.ToLower(), ruleStyleInfo.Element.id, pinfo);
							}

						}
						else
						{
							pinfo = string.Format("Inherited from {0}", pinfo);
						}
						expander.Text = pinfo;
						// The expanded height fits the header plus the rule control's preferred
						// height, so the expander opens with no inner scrolling.
						expander.ExpandedHeight = tabPage.GetPreferredSize().Height + expander.HeaderHeight;
					}
				}
			}

			pnlCSSView.Controls.Add(conRuleStyleInfo);	
		}

		/// <summary>
		/// List entry i is mapped to control Count-1-i to undo the reversed build order, so the
		/// list must have the same length and the same non-empty entries as when
		/// CreateCSSInheritence ran.
		/// </summary>
		private void UpdateCSSInheritence(ArrayList inheritableCSSStyleInfos)
		{
			if (_ruleStyleControls.Count < 1)
			{
				return;
			}
			
			for (int i = 0; i < inheritableCSSStyleInfos.Count; i ++)
			{	
				RuleStyleInfoCollection ruleStyleInfo = inheritableCSSStyleInfos[i] as RuleStyleInfoCollection;

				if (ruleStyleInfo.Count >= 1)
				{
					RuleStyleInfoUserControl iUserControl = 
						_ruleStyleControls[inheritableCSSStyleInfos.Count - 1- i] as RuleStyleInfoUserControl;
					iUserControl.UpdateChildControls(ruleStyleInfo, false, false);
				}
			}		
		}
		
		#endregion
		#endregion
		
		#region Undo and Redo Methods

		/// <summary>
		/// In code view this only reports the text box's own undo state. Otherwise undo is possible
		/// when the rule's stack holds an entry that is not yet undone; for a stack of 3 with 2
		/// undone, 2 &lt; 3 gives true.
		/// </summary>
		internal bool CanUndo(CSSProperties cssProperties)
		{
			if (ViewMode == ViewMode.Code)
			{
				return RichTextBox.CanUndo;
				
			}

			if (UndoStacks.Contains(cssProperties.RuleStyle))
			{
				int undoStep = 0;
				if (UndoSteps.Contains(cssProperties.RuleStyle))
				{
					undoStep = (int)UndoSteps[cssProperties.RuleStyle];
				}
				
				ArrayList undoStack = UndoStacks[cssProperties.RuleStyle] as ArrayList;
				
				return (undoStack.Count > 0 && undoStep < undoStack.Count);
			}
			
			return false;
		}
		
		/// <summary>
		/// Redo is possible when at least one step of the rule's stack is currently undone.
		/// </summary>
		internal bool CanRedo(CSSProperties cssProperties)
		{
			if(ViewMode == ViewMode.Code)
			{
				return RichTextBox.CanRedo;
			}		
			
			if (UndoStacks.Contains(cssProperties.RuleStyle))
			{
				int undoStep = 0;
				
				if (UndoSteps.Contains(cssProperties.RuleStyle))
				{
					undoStep = (int)UndoSteps[cssProperties.RuleStyle];
				}
				
				ArrayList undoStack = UndoStacks[cssProperties.RuleStyle] as ArrayList;
				
				return (undoStack.Count > 0 && undoStep > 0);
			}
			
			return false;
		}
		
		/// <summary>
		/// In code view the text box's undo is used and true is returned. Otherwise the entry just
		/// before the undone tail is applied with its old value. For a stack of 3 and step 0, entry
		/// 2 is used and the step becomes 1; a second call uses entry 1 and the step becomes 2.
		/// </summary>
		internal bool Undo(CSSProperties cssProperties)
		{
			if (ViewMode == ViewMode.Code)
			{				
				RichTextBox.Undo();

				return true;
			}

			if(cssProperties == null)
			{
				return false;
			}
            
			int undoStep  = 0;
			if (UndoSteps.Contains(cssProperties.RuleStyle))
			{
				undoStep = (int)UndoSteps[cssProperties.RuleStyle];
			}
			
			if (!UndoStacks.Contains(cssProperties.RuleStyle))
			{
				return false;
			}
			
			ArrayList undoStack = UndoStacks[cssProperties.RuleStyle] as ArrayList;
			
			if (undoStack.Count < 1 || undoStep >= undoStack.Count)
			{
				return false;
			}
			
			int undoIndex = undoStack.Count - (++undoStep);
			
			Triplet oldCssValue = undoStack[undoIndex] as Triplet;
			
			string name = oldCssValue.First as string;
			object oldValue = oldCssValue.Third;
			// The step is stored before SetPropertyValue, and the Undo invoker is passed so the
			// change this causes can be told apart from a user edit.
			UndoSteps[cssProperties.RuleStyle] = undoStep;                         
			cssProperties.SetPropertyValue(name, oldValue, CSSChangedInvoker.Undo);
			
			return true;
		}
		
		/// <summary>
		/// Reapplies the newest undone entry with its new value. For a stack of 3 and step 2, entry
		/// 3 - 2 = 1 is applied and the step drops to 1.
		/// </summary>
		internal bool Redo(CSSProperties cssProperties)
		{
			if (ViewMode == ViewMode.Code)
            {
                RichTextBox.Redo();
                return true;
            }

			if(cssProperties == null)
			{
				return false;
			}
            
			int undoStep = 0;
			if (UndoSteps.Contains(cssProperties.RuleStyle))
			{
				undoStep = (int)UndoSteps[cssProperties.RuleStyle];
			}
			
			if (!UndoStacks.Contains(cssProperties.RuleStyle))
			{
				return false;
			}
			
			ArrayList undoStack = UndoStacks[cssProperties.RuleStyle] as ArrayList;
			
			if (undoStack.Count < 1 || undoStep < 1)
			{
				return false;
			}
			
			// The index is taken before the decrement, so it points at the newest undone entry.
			int redoIndex = undoStack.Count - undoStep--;
			Triplet newCssValue = undoStack[redoIndex] as Triplet;

			string name = newCssValue.First as string;
			object newValue = newCssValue.Second;
			UndoSteps[cssProperties.RuleStyle] = undoStep;                         
			cssProperties.SetPropertyValue(name, newValue, CSSChangedInvoker.Redo);	
			
			return true;
		}

		/// <summary>
		/// Records a property edit for its rule; code view edits are left to the text box's own
		/// undo. A new edit first drops any undone tail so redo cannot replay it. For a stack of 3
		/// with step 1, entry 2 is removed, the step goes back to 0, and the new triplet becomes
		/// entry 2.
		/// </summary>
		internal void UpdateUndoStack(CSSProperties cssProperties, string propName, object newValue, object oldValue)
		{
            if (ViewMode == ViewMode.Code)
            {
                return;
            }

            int undoStep = 0;
            if (UndoSteps.Contains(cssProperties.RuleStyle))
            {
                undoStep = (int)UndoSteps[cssProperties.RuleStyle];
            }

            if (UndoStacks.Contains(cssProperties.RuleStyle))
            {
                ArrayList undoStack = UndoStacks[cssProperties.RuleStyle] as ArrayList;

                if (undoStep > 0 && undoStep <= undoStack.Count)
                {
                    int startIndex = undoStack.Count - undoStep;
                    for (int i = undoStack.Count - 1; i >= startIndex; i--)
                    {
                        undoStack.RemoveAt(i);
                    }

                    UndoSteps[cssProperties.RuleStyle] = 0;
                }

				// Triplet order is name, new value, old value: Redo reads Second and Undo reads
				// Third.
				undoStack.Add(new Triplet(propName, newValue, oldValue));
				UndoStacks[cssProperties.RuleStyle] = undoStack;
            }
            else
            {
                ArrayList undoStack = new ArrayList();
                undoStack.Add(new Triplet(propName, newValue, oldValue));
				
				UndoStacks.Add(cssProperties.RuleStyle, undoStack);
			}
		}

		#endregion

		#region Context Menu Methods and Event Handlers

		/// <summary>
		/// Clears the designer's placeholder link, then builds one command per item from its Text,
		/// ImageIndex and Click entries, with optional CommandStateQuery and Delimiter. An
		/// exception here leaves the menu as far as it got and is not reported.
		/// </summary>
		private void CreateContextMenu(ArrayList menuItems)
		{
			// Clear First
			try
			{	
				c1ContextMenu1.CommandLinks.Clear();
				
				foreach (Hashtable itemInfo in menuItems)
				{
					C1.Win.C1Command.C1Command cmd = c1CommandHolder1.CreateCommand();
					cmd.Text = itemInfo["Text"].ToString();
					cmd.ImageIndex = (int)itemInfo["ImageIndex"];
					cmd.Click += itemInfo["Click"] as ClickEventHandler;
					if (itemInfo.ContainsKey("CommandStateQuery"))
					{
						cmd.CommandStateQuery += itemInfo["CommandStateQuery"] as CommandStateQueryEventHandler;
					}
					
					C1CommandLink cmdLink = new C1CommandLink(cmd);
					if (itemInfo.ContainsKey("Delimiter"))
					{
						cmdLink.Delimiter = (bool)itemInfo["Delimiter"];
					}
					
					c1ContextMenu1.CommandLinks.Add(cmdLink);
				}
			}
			catch{}
		}

        private object CreateDataForCutItem(bool delimiter)
        {
            Hashtable menuItem = new Hashtable();
            menuItem.Add("Text", "Cut");
            // Image indexes 0, 1 and 2 match the cut, copy and paste images in
            // imgListForContextMenu.
            menuItem.Add("ImageIndex", 0);
            menuItem.Add("Click", new ClickEventHandler(Cut));
            menuItem.Add("CommandStateQuery", new CommandStateQueryEventHandler(QueryCut));

            if (delimiter)
            {
                menuItem.Add("Delimiter", true);
            }

            return menuItem;
        }

        private Hashtable CreateDataForCopyItem(bool delimiter)
        {
            Hashtable menuItem = new Hashtable();
            menuItem.Add("Text", "Copy");
            menuItem.Add("ImageIndex", 1);
            menuItem.Add("Click", new ClickEventHandler(Copy));
            menuItem.Add("CommandStateQuery", new CommandStateQueryEventHandler(QueryCopy));

            if (delimiter)
            {
                menuItem.Add("Delimiter", true);
            }

            return menuItem;
        }

        private object CreateDataForPasteItem(bool delimiter)
        {
            Hashtable menuItem = new Hashtable();
            menuItem.Add("Text", "Paste");
            menuItem.Add("ImageIndex", 2);
            menuItem.Add("Click", new ClickEventHandler(Paste));
            menuItem.Add("CommandStateQuery", new CommandStateQueryEventHandler(QueryPaste));

            if (delimiter)
            {
                menuItem.Add("Delimiter", true);
            }

            return menuItem;
        }

		/// <summary>
		/// Cut and copy are enabled only with a non-empty selection in the text box of the current
		/// view.
		/// </summary>
		private void QueryCut(object sender, CommandStateQueryEventArgs e)
		{
			e.Enabled = RichTextBox.SelectionLength > 0;
		}

		private void QueryCopy(object sender, CommandStateQueryEventArgs e)
		{
			e.Enabled = RichTextBox.SelectionLength > 0;
		}

		/// <summary>
		/// Paste is enabled only when the clipboard holds something the text box can paste as plain
		/// text.
		/// </summary>
		private void QueryPaste(object sender, CommandStateQueryEventArgs e)
		{
			DataFormats.Format format = DataFormats.GetFormat(DataFormats.Text);
			e.Enabled = RichTextBox.CanPaste(format);
		}
		
		private void Cut(object sender, ClickEventArgs e)
		{
			RichTextBox.Cut();
		}
		
		private void Copy(object sender, ClickEventArgs e)
		{
			RichTextBox.Copy();
		}
		
		private void Paste(object sender, ClickEventArgs e)
		{
			RichTextBox.Paste();
		}
		#endregion
		
        /// <summary>
        /// Asks the page script for the preview element as "id" or "id:{x,y,w,h}", works out its
        /// on-screen rectangle, then starts a one-shot timer that captures and filters it. For
        /// "box:{2,3,10,4}" element box's bounds are moved by (2,3) and grown by (10,4). Without a
        /// parsable four-number extra part the element's own offset bounds are used.
        /// </summary>
        internal void ShowFilterPreview(ProcessHSLDelegate processHSL)
        {
            string filterInfo = GetDocument().InvokeScript("GetPreviewElementInfo") as string;
            Rectangle myRect = Rectangle.Empty;

            if (string.IsNullOrEmpty(filterInfo))
            {
                return;
            }

            string[] strFilterInfo = filterInfo.Split(new char[] { ':' });
            string tempElementID = strFilterInfo[0];

            if (strFilterInfo.Length > 1)
            {
                string tempInfo = strFilterInfo[1].Trim(new char[] { '{', '}' });
                string[] extraInfos = tempInfo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (extraInfos.Length == 4)
                {
                    myRect = new Rectangle(Convert.ToInt32(extraInfos[0]), Convert.ToInt32(extraInfos[1]), 
                                            Convert.ToInt32(extraInfos[2]), Convert.ToInt32(extraInfos[3]));
                }
            }
            
            HtmlElement control = GetElementById(tempElementID);
            if (control == null)
            {
                return;
            }
            
            Rectangle bounds = control.OffsetRectangle;
            if (!myRect.IsEmpty)
            {
                bounds.Offset(myRect.Location);
                bounds.Size = bounds.Size + myRect.Size;
            }
            // OffsetRectangle is relative to the offset parent, so each ancestor's location is
            // added to get coordinates in the page.
            while (control.OffsetParent != null)
            {
                control = control.OffsetParent;
                bounds.Offset(control.OffsetRectangle.Location);
            }
            
            Timer myTimer = new Timer();
            myTimer.Interval = 1;
            // The rectangle is turned into screen coordinates here, and it travels with the
            // callback in the timer's Tag to the tick handler.
            myTimer.Tag = new Pair(designWebBrowser.RectangleToScreen(bounds), processHSL);
            myTimer.Tick += new EventHandler(timer_Tick);
            myTimer.Start();
        }
        
        /// <summary>
        /// Stops the timer first so it runs only once, captures the rectangle from the screen,
        /// shows the capture in place of the CSS dock, and opens the HSL dialog. On OK, image
        /// folders and styles.css of this control and each dependent child control are recolored,
        /// the page reloads and processHSL is called; on cancel only the view is restored.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            Timer delayTimer = sender as Timer;
            if (delayTimer == null || delayTimer.Tag == null)
            {
                return;
            }
            
            delayTimer.Stop();
            Pair p = delayTimer.Tag as Pair;
            Rectangle myRect = (Rectangle)p.First;
            ProcessHSLDelegate processHSL = p.Second as ProcessHSLDelegate;
            
            Image myImage = SnapScreenShot(myRect.Left, myRect.Y, 0, 0, myRect.Size);
            
            string folderPath = string.Format(@"{0}\{1}\{2}\{3}", FoxyVSDHelper.VisualStyleWorkingPath, VisualStyle, ControlName, "Images");
                        
            Image image = new Bitmap(myImage.Width, myImage.Height);
            // The preview element is hidden in the page once the screen capture has been taken.
            GetDocument().InvokeScript("HidePreviewElement");
            Graphics g = Graphics.FromImage(image);
            g.DrawImage(myImage, new Rectangle(0, 0, image.Width, image.Height),
                        0, 0, myImage.Width, myImage.Height, GraphicsUnit.Pixel);
            myImage.Dispose();

            c1CDCSSView.Visible = false;
            filterPreview1.Image = image;
            filterPreview1.Visible = true;

            HSLDialog dlgHSL = new HSLDialog();
            dlgHSL.HSLChanged += new EventHandler(dlgHSL_HSLChanged);

            if (dlgHSL.ShowDialog() == DialogResult.OK)
            {
                string cssFilePath = string.Format(@"{0}\{1}\{2}\{3}", FoxyVSDHelper.VisualStyleWorkingPath,
                                                    VisualStyle, ControlName, "styles.css");
                
                // Files are changed on disk before Refresh, so the reloaded page shows the new
                // colors.
                HSLImage(folderPath, dlgHSL.IsColorized);
                HSLColor(cssFilePath, dlgHSL.IsColorized);

                ArrayList relatedControls = FoxyVSDHelper.GetDependantChildControls(ControlName);
                foreach (string control in relatedControls)
                {
                    folderPath = string.Format(@"{0}\{1}\{2}\{3}", FoxyVSDHelper.VisualStyleWorkingPath, VisualStyle, control, "Images");
                    cssFilePath = string.Format(@"{0}\{1}\{2}\{3}", FoxyVSDHelper.VisualStyleWorkingPath, VisualStyle, control, "styles.css");

                    HSLImage(folderPath, dlgHSL.IsColorized);
                    HSLColor(cssFilePath, dlgHSL.IsColorized);
                }
                                
                filterPreview1.Visible = false;
                
                // Do Reload
                Refresh();
                if (ViewMode == ViewMode.Split)
                {
                    c1CDCSSView.Visible = true;
                }
                processHSL();
                
            }
            else
            {
                if (ViewMode == ViewMode.Split)
                {
                    c1CDCSSView.Visible = true;
                }
                filterPreview1.Visible = false;
            }
        }

        /// <summary>
        /// Rewrites every hex color of 3 to 6 digits in the file through the monochrome or the
        /// standard conversion and writes the file back as UTF-8. A color that fails to parse or
        /// convert is left as it was.
        /// </summary>
        private void HSLColor(string cssFilePath, bool isColorized)
        {
            string cssFileContent = System.IO.File.ReadAllText(cssFilePath, Encoding.UTF8);
            Regex colorRegex = new System.Text.RegularExpressions.Regex(@"\#[0-9a-fA-F]([0-9a-fA-F])?[0-9a-fA-F]([0-9a-fA-F])?[0-9a-fA-F]([0-9a-fA-F])?");
            MatchCollection colorCollection = colorRegex.Matches(cssFileContent);
            int offset = 0;
            foreach (Match colorMatch in colorCollection)
            {
                try
                {
                    string strColor = colorMatch.Value;
                    Color color = ColorTranslator.FromHtml(strColor);
                    double[] colorInfo = null;
                    if (isColorized)
                    {
                        colorInfo = ImageProcessing.RGB2Monochrome(color.R, color.G, color.B);
                    }
                    else
                    {
                        colorInfo = ImageProcessing.ConvertRGB(color.R, color.G, color.B);
                    }
                    
                    string tempColor = ColorTranslator.ToHtml(Color.FromArgb((int)colorInfo[0], (int)colorInfo[1], (int)colorInfo[2]));
                    // Each match is replaced at its own position, shifted by the length changes
                    // of earlier replacements, so every occurrence is converted exactly once.
                    cssFileContent = cssFileContent.Remove(colorMatch.Index + offset, strColor.Length).Insert(colorMatch.Index + offset, tempColor);
                    // Replacements can change the text length, so later match indexes are shifted
                    // by the running difference; replacing "#abc" with a seven-character color
                    // adds 3 to every later position.
                    offset += tempColor.Length - strColor.Length;
                }
                catch
                {
                    
                }
            }
                
            System.IO.File.WriteAllText(cssFilePath, cssFileContent, Encoding.UTF8);
        }

        /// <summary>
        /// A folder that does not exist is skipped.
        /// </summary>
        private void HSLImage(string imageFold, bool isColorized)
        {
            DirectoryInfo di = new DirectoryInfo(imageFold);
            if (di != null && di.Exists)
            {
                HSLImage(di, isColorized);
            }
        }
        
        /// <summary>
        /// Recolors each file in the folder, then its subfolders recursively; files that fail to
        /// load or process are skipped.
        /// </summary>
        private void HSLImage(DirectoryInfo di, bool isColorized)
        {
            foreach (FileInfo fi in di.GetFiles())
            {
                // HSL
                try
                {
                    Image image = Image.FromFile(fi.FullName);
                    if (image != null)
                    {
                        // The image is copied into a new bitmap and the loaded one disposed before
                        // saving, because an image loaded with FromFile keeps its file locked and
                        // could not be saved over.
                        Image tempImage = new Bitmap(image.Width, image.Height);
                        Graphics g = Graphics.FromImage(tempImage);
                        g.DrawImage(image, new Rectangle(0, 0, tempImage.Width, tempImage.Height),
                            0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                        image.Dispose();
                        
                        if (isColorized)
                        {
                            image = ImageProcessing.Colored2MonoChrome(tempImage);
                        }
                        else
                        {
                            image = ImageProcessing.ExecuteFilter(tempImage);
                        }
						
                        image.Save(fi.FullName);
                        tempImage.Dispose();
                    }
                }
                catch
                {
                    
                }
            }

            foreach (DirectoryInfo tempDI in di.GetDirectories())
            {
                HSLImage(tempDI, isColorized);
            }
        }

        /// <summary>
        /// Refreshes the preview image live whenever the dialog's settings change.
        /// </summary>
        void dlgHSL_HSLChanged(object sender, EventArgs e)
        {
            if (sender is HSLDialog)
            {
                bool isColorized = (sender as HSLDialog).IsColorized;
                filterPreview1.ExecuteFilter(isColorized);
            }
        }
        
        /// <summary>
        /// Copies a screen area of blockRegionSize from (sourceX, sourceY) into a new bitmap at
        /// (destinationX, destinationY).
        /// </summary>
        private Image SnapScreenShot(int sourceX, int sourceY, int destinationX, int destinationY, Size blockRegionSize)
        {
            Image image = new Bitmap(blockRegionSize.Width, blockRegionSize.Height);
            Graphics g = Graphics.FromImage(image);
            g.CopyFromScreen(sourceX, sourceY,
                destinationX, destinationY, blockRegionSize);
            
            return image;
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Bottom dock that holds the CSS view tabs; shown only in split view.
		/// </summary>
		private C1.Win.C1Command.C1CommandDock c1CDCSSView;
		private C1.Win.C1Command.C1DockingTab c1CSSView;
		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
		/// <summary>
		/// Code view editor; it also supplies the text FillCSSView(bool) shows read-only.
		/// </summary>
		private NumberedRichTextBox codeViewRTextBox;
		private DesignWebBrowser designWebBrowser;
		private System.Windows.Forms.Panel pnlCSSView;
		/// <summary>
		/// Rule list for the selected element; its text box is the RichTextBox property in split
		/// view.
		/// </summary>
		private RuleStyleInfoUserControl conRuleStyleInfo;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1CommandLink c1CommandLink1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private System.Windows.Forms.ImageList imgListForContextMenu;
		/// <summary>
		/// Covers the design area with the captured preview while the HSL dialog is open.
		/// </summary>
		private ThemeBuilder.CustomControls.FilterPreview filterPreview1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only when called from Dispose rather than
			// a finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitViewUserControl));
			this.c1CDCSSView = new C1.Win.C1Command.C1CommandDock();
			this.c1CSSView = new C1.Win.C1Command.C1DockingTab();
			this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
			this.pnlCSSView = new System.Windows.Forms.Panel();
			this.conRuleStyleInfo = new ThemeBuilder.UserControls.RuleStyleInfoUserControl();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.imgListForContextMenu = new System.Windows.Forms.ImageList(this.components);
			this.codeViewRTextBox = new ThemeBuilder.UserControls.NumberedRichTextBox();
			this.filterPreview1 = new ThemeBuilder.CustomControls.FilterPreview();
			this.designWebBrowser = new ThemeBuilder.UserControls.DesignWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.c1CDCSSView)).BeginInit();
			this.c1CDCSSView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1CSSView)).BeginInit();
			this.c1CSSView.SuspendLayout();
			this.c1DockingTabPage1.SuspendLayout();
			this.pnlCSSView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.SuspendLayout();
			// 
			// c1CDCSSView
			// 
			this.c1CDCSSView.Controls.Add(this.c1CSSView);
			this.c1CDCSSView.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.c1CDCSSView.Id = 2;
			this.c1CDCSSView.Location = new System.Drawing.Point(0, 271);
			this.c1CDCSSView.Name = "c1CDCSSView";
			this.c1CDCSSView.Size = new System.Drawing.Size(583, 231);
			// 
			// c1CSSView
			// 
			this.c1CSSView.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.c1CSSView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.c1CSSView.CanAutoHide = true;
			this.c1CSSView.CanCloseTabs = true;
			this.c1CSSView.CanMoveTabs = true;
			this.c1CSSView.Controls.Add(this.c1DockingTabPage1);
			this.c1CSSView.Location = new System.Drawing.Point(0, 0);
			this.c1CSSView.Name = "c1CSSView";
			this.c1CSSView.ShowCaption = true;
			this.c1CSSView.ShowSingleTab = false;
			this.c1CSSView.Size = new System.Drawing.Size(583, 231);
			this.c1CSSView.TabIndex = 0;
			this.c1CSSView.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Normal;
			this.c1CSSView.TabsSpacing = 5;
			this.c1CSSView.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007WithTabs;
			this.c1CSSView.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
			this.c1CSSView.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
			// 
			// c1DockingTabPage1
			// 
			this.c1DockingTabPage1.Controls.Add(this.pnlCSSView);
			this.c1DockingTabPage1.Location = new System.Drawing.Point(0, 3);
			this.c1DockingTabPage1.Name = "foxy_cssViewPage";
			this.c1DockingTabPage1.Size = new System.Drawing.Size(583, 227);
			this.c1DockingTabPage1.TabIndex = 0;
			this.c1DockingTabPage1.Text = "CSS View";
			// 
			// pnlCSSView
			// 
			this.pnlCSSView.AutoScroll = true;
			this.pnlCSSView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(241)))), ((int)(((byte)(250)))));
			this.pnlCSSView.Controls.Add(this.conRuleStyleInfo);
			this.pnlCSSView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCSSView.Location = new System.Drawing.Point(0, 20);
			this.pnlCSSView.Name = "pnlCSSView";
			this.pnlCSSView.Size = new System.Drawing.Size(583, 207);
			this.pnlCSSView.TabIndex = 0;
			// 
			// conRuleStyleInfo
			// 
			this.c1CommandHolder1.SetC1ContextMenu(this.conRuleStyleInfo, this.c1ContextMenu1);
			this.conRuleStyleInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.conRuleStyleInfo.Location = new System.Drawing.Point(0, 0);
			this.conRuleStyleInfo.Name = "conRuleStyleInfo";
			this.conRuleStyleInfo.Size = new System.Drawing.Size(583, 203);
			this.conRuleStyleInfo.TabIndex = 0;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
                                                                                                  this.c1CommandLink1});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			this.c1ContextMenu1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Windows7;
			// 
			// c1CommandLink1
			// 
			this.c1CommandLink1.Text = "New Command";
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.ImageList = this.imgListForContextMenu;
			this.c1CommandHolder1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.c1CommandHolder1.Owner = this;
			// 
			// imgListForContextMenu
			// 
			this.imgListForContextMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imgListForContextMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListForContextMenu.ImageStream")));
			this.imgListForContextMenu.TransparentColor = System.Drawing.Color.Magenta;
			this.imgListForContextMenu.Images.SetKeyName(0, "cut.gif");
			this.imgListForContextMenu.Images.SetKeyName(1, "copy.gif");
			this.imgListForContextMenu.Images.SetKeyName(2, "paste.gif");
			// 
			// codeViewRTextBox
			// 
			this.c1CommandHolder1.SetC1ContextMenu(this.codeViewRTextBox, this.c1ContextMenu1);
			this.codeViewRTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.codeViewRTextBox.Location = new System.Drawing.Point(0, 0);
			this.codeViewRTextBox.Name = "codeViewRTextBox";
			this.codeViewRTextBox.Size = new System.Drawing.Size(583, 271);
			this.codeViewRTextBox.TabIndex = 2;
			this.codeViewRTextBox.Visible = false;
			// 
			// filterPreview1
			// 
			this.filterPreview1.BackColor = System.Drawing.Color.White;
			this.filterPreview1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterPreview1.Location = new System.Drawing.Point(0, 0);
			this.filterPreview1.Name = "filterPreview1";
			this.filterPreview1.Size = new System.Drawing.Size(583, 271);
			this.filterPreview1.TabIndex = 5;
			this.filterPreview1.Text = "filterPreview1";
			this.filterPreview1.Visible = false;
			// 
			// designWebBrowser
			// 
			this.designWebBrowser.Location = new System.Drawing.Point(0, 0);
			this.designWebBrowser.Name = "designWebBrowser";
			this.designWebBrowser.Size = new System.Drawing.Size(583, 271);
			this.designWebBrowser.TabIndex = 3;
			// 
			// SplitViewUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.filterPreview1);
			this.Controls.Add(this.designWebBrowser);
			this.Controls.Add(this.codeViewRTextBox);
			this.Controls.Add(this.c1CDCSSView);
			this.Name = "SplitViewUserControl";
			this.Size = new System.Drawing.Size(583, 502);
			((System.ComponentModel.ISupportInitialize)(this.c1CDCSSView)).EndInit();
			this.c1CDCSSView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1CSSView)).EndInit();
			this.c1CSSView.ResumeLayout(false);
			this.c1DockingTabPage1.ResumeLayout(false);
			this.pnlCSSView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
