/*
 * Wraps a SplitViewUserControl in a docking tab page so it can be shown as a tab, making the page
 * a thin front for it. Almost every method forwards directly to the inner control, and each inner
 * event is re-raised from a page event of the same name. The page also keeps its own copies of
 * visual style, control name, view mode and read-only flag, set in the constructor; after that
 * only SwitchViewMode keeps the page copy and the control in step. The parameterless constructor
 * leaves the inner control null, which only a few members tolerate.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ThemeBuilder.CssHelper;

using mshtml;

using ThemeBuilder.UserControls;

namespace ThemeBuilder.CustomControls
{
	/// <summary>
	/// Summary description for SplitView.
	/// </summary>
	public class SplitView : C1.Win.C1Command.C1DockingTabPage
	{
		/// <summary>
		/// Page-side copies of the settings handed to the inner control; changing them through the
		/// property setters does not reach the inner control.
		/// </summary>
		private ViewMode _viewMode;
		private bool _readOnly;
		/// <summary>
		/// These start empty so a page made with the parameterless constructor reports empty
		/// strings rather than null.
		/// </summary>
		private string _visualStyle = string.Empty;
		private string _controlName = string.Empty;

		/// <summary>
		/// Null when the parameterless constructor was used; CurRuleStyles, RichTextBox and
		/// ShowFilterPreview check for that, while the other forwarders dereference it directly and
		/// need the full constructor.
		/// </summary>
		private SplitViewUserControl _splitView;

		internal event CanvasLoadCompletedEventHandler CanvasLoadCompleted;
		internal event LinkLabelClickedEventHandler LinkClicked;
		internal event SelectedSelectorChangedEventHandler SelectedSelectorChanged;
		internal event WebBrowserMouseEventHandler WebBrowserMouseMove;
		internal event HtmlElementEventHandler WebBrowserMouseLeave;
		internal event EventHandler CssTextChanged;
		internal event EventHandler SelectionChanged;

		/// <summary>
		/// Creates a page with no inner control and no InitializeComponent call, so components
		/// stays null.
		/// </summary>
		public SplitView()
		{
		}

		public SplitView(string caption, ViewMode viewMode, string visualStyle, string controlName, 
			Uri url, string fileName, bool readOnly)
		{
			// InitializeComponent only creates the components container; the inner control is
			// built and docked here by hand.
			InitializeComponent();

			this._splitView = new SplitViewUserControl(viewMode, visualStyle, controlName, 
				url, fileName, readOnly);
			this._splitView.Dock = DockStyle.Fill;

			// Each inner event is hooked to a private handler that re-raises it on this page.
			this._splitView.CanvasLoadCompleted += new CanvasLoadCompletedEventHandler(this._splitView_CanvasLoadCompleted);
			this._splitView.SelectionChanged +=new EventHandler(this._splitView_SelectionChanged);
			this._splitView.SelectedSelectorChanged += new SelectedSelectorChangedEventHandler(this._splitView_SelectedSelectorChanged);
			this._splitView.CssTextChanged += new EventHandler(this._splitView_CssTextChanged);
			this._splitView.LinkClicked +=new LinkLabelClickedEventHandler(this._splitView_LinkClicked);
			this._splitView.WebBrowserMouseMove += new WebBrowserMouseEventHandler(this._splitView_WebBrowserMouseMove);
			this._splitView.WebBrowserMouseLeave += new HtmlElementEventHandler(this._splitView_WebBrowserMouseLeave);
      		
			// The same values given to the inner control, kept so owners can read them from the
			// page.
			this.VisualStyle = visualStyle;
			this.ControlName = controlName;
			this.ViewMode = viewMode;
			this.ReadOnly = readOnly;
			this.Text = caption;

			// Adding the control makes it a child of the page, so it fills the page and is
			// disposed with it.
			this.Controls.Add(_splitView);
		}

		internal string VisualStyle
		{
			get
			{
				return _visualStyle;
			}
			set
			{
				this._visualStyle = value;
			}
		}

		internal string ControlName
		{
			get
			{
				return _controlName;
			}
			set
			{
				this._controlName = value;
			}
		}

		internal ViewMode ViewMode
		{
			get
			{
				return this._viewMode;
			}
			set
			{
				this._viewMode = value;
			}
		}

		internal bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
			set
			{
				this._readOnly = value;
			}
		}

		internal RuleStyleInfoCollection CurRuleStyles
		{
			get
			{
				// Returns null instead of throwing when there is no inner control.
				return this._splitView == null ? null : this._splitView.CurRuleStyles;
			}
		}

		internal System.Windows.Forms.RichTextBox RichTextBox
		{
			get
			{
				return this._splitView == null ? null : this._splitView.RichTextBox;
			}
		}

		internal HtmlElement GetElementById(string elementId)
		{
			return this._splitView.GetElementById(elementId);
		}

		internal void ShowInspectorBounds(IHTMLElement element)
		{
			this._splitView.ShowInspectorBounds(element);
		}

		internal ArrayList InvokeMethod(object methodNames, object methodParams)
		{
			return this._splitView.InvokeMethod(methodNames, methodParams);
		}

		internal HtmlDocument GetDocument()
		{
			return this._splitView.GetDocument();
		}

		internal RuleStyleInfoCollection GetCSSStylesByFullSelectorName(string fullName)
		{
			return this._splitView.GetCSSStylesByFullSelectorName(fullName);
		}

		internal void FillCSSView(RuleStyleInfoCollection ruleStyleInfoCollection, 
			ArrayList inheritableRuleStyleInfos)
		{
			// Shorthand for the three-argument overload with isFullRuleStyles set to false.
			FillCSSView(ruleStyleInfoCollection, inheritableRuleStyleInfos, false);
		}

		internal void FillCSSView(RuleStyleInfoCollection ruleStyleInfoCollection, 
			ArrayList inheritableRuleStyleInfos, 
			bool isFullRuleStyles)
		{
			this._splitView.FillCSSView(ruleStyleInfoCollection, inheritableRuleStyleInfos, 
				isFullRuleStyles);
		}

		internal void FillCSSView(bool isFullRuleStyles)
		{
			this._splitView.FillCSSView(isFullRuleStyles);
		}
		
		/// <summary>
		/// Update CSS Text according to the current Designer interface node
		/// </summary>
		/// <param name="curInterfaceNode">The current interface node string</param>
		internal void UpdateCSSViewText(string curInterfaceNode)
		{
			this._splitView.UpdateCSSViewText(curInterfaceNode);
		}

		internal void InvokeEvent(HtmlElement element, object eventNames)
		{
			this._splitView.InvokeEvent(element, eventNames);
		}

		internal RuleStyleInfoCollection GetCSSStylesOnElement(IHTMLElement element, 
			object pesudoClass)
		{
			return this._splitView.GetCSSStylesOnElement(element, pesudoClass);
		}

		internal ArrayList GetAllInheritableCSSStyles(IHTMLElement element, string enabledCSSTextOnChild)
		{
			return this._splitView.GetAllInheritableCSSStyles(element, enabledCSSTextOnChild);
		}

		internal void UpdateCSSView(RuleStyleInfoCollection ruleStyleInfoCollection, 
			ArrayList inheritableCSSStyleInfos)
		{
			// Shorthand for the three-argument overload with isFullRuleStyles set to false.
			this.UpdateCSSView(ruleStyleInfoCollection, inheritableCSSStyleInfos, false);
		}

		internal void UpdateCSSView(RuleStyleInfoCollection ruleStyleInfoCollection, 
			ArrayList inheritableCSSStyleInfos, 
			bool isFullRuleStyles)
		{
			this._splitView.UpdateCSSView(ruleStyleInfoCollection, inheritableCSSStyleInfos, 
				isFullRuleStyles);
		}

		internal void ZoomWebBrowser(int value)
		{
			this._splitView.ZoomWebBrowser(value);
		}

		/// <summary>
		/// The new modifier hides Control.Refresh only for callers holding a SplitView reference;
		/// through a Control reference the base Refresh runs instead of this forwarder.
		/// </summary>
		internal new void Refresh()
		{
			this._splitView.Refresh();
		}

		internal void ResetCSSView()
		{
			this._splitView.ResetCSSView();
		}

		internal void SwitchViewMode(ViewMode viewMode)
		{
			// Passes string.Empty and -1 as selector and count to the three-argument overload.
			this.SwitchViewMode(viewMode, string.Empty, -1);
		}

		internal void SwitchViewMode(ViewMode viewMode, string realSelector, 
			int sameSelectorCount)
		{
			// Updating the page copy here is the only path after construction that keeps ViewMode
			// in step with the inner control.
			this.ViewMode = viewMode;
			this._splitView.SwitchViewMode(viewMode, realSelector, sameSelectorCount);
		}

		internal void UpdateCssText(string realSelector, int count, string cssText)
		{
			this._splitView.UpdateCssText(realSelector, count, cssText);
		}

		internal void ClearCSSView()
		{
			this._splitView.ClearCSSView();
		}

		internal bool CanUndo(CSSProperties cssProperties)
		{
			return this._splitView.CanUndo(cssProperties);
		}

		internal bool CanRedo(CSSProperties cssProperties)
		{
			return this._splitView.CanRedo(cssProperties);
		}

		internal void UpdateUndoStack(CSSProperties cssProperties, string propName, 
			object newPropValue, object oldPropValue)
		{
			this._splitView.UpdateUndoStack(cssProperties, propName, newPropValue, 
				oldPropValue);
		}

		internal void Undo(CSSProperties cssProperties)
		{
			this._splitView.Undo(cssProperties);
		}

		internal void Redo(CSSProperties cssProperties)
		{
			this._splitView.Redo(cssProperties);
		}

		internal void ShowFilterPreview(ProcessHSLDelegate processHSL)
		{
			// Does nothing on a page without an inner control.
			if (this._splitView == null)
				return;

			this._splitView.ShowFilterPreview(processHSL);
		}

		/// <summary>
		/// Re-raised with the page as sender, as are CanvasLoadCompleted, LinkClicked and both
		/// mouse events.
		/// </summary>
		private void _splitView_CssTextChanged(object sender, EventArgs e)
		{
			if (this.CssTextChanged != null)
				this.CssTextChanged(this, e);
		}

		/// <summary>
		/// SelectionChanged and SelectedSelectorChanged pass on the sender given by the inner
		/// control, so their handlers cannot assume the sender is this page.
		/// </summary>
		private void _splitView_SelectionChanged(object sender, EventArgs e)
		{
			if (this.SelectionChanged != null)
				this.SelectionChanged(sender, e);
		}

		private void _splitView_SelectedSelectorChanged(object sender, SelectedSelectorChangedEventArgs eArgs)
		{
			if (this.SelectedSelectorChanged != null)
				this.SelectedSelectorChanged(sender, eArgs);
		}

		private void _splitView_CanvasLoadCompleted(object sender, CanvasLoadCompletedEventArgs e)
		{
			if (this.CanvasLoadCompleted != null)
				this.CanvasLoadCompleted(this, e);
		}

		private void _splitView_LinkClicked(object sender, LinkLabelClickedEventArgs eArgs)
		{
			if (this.LinkClicked != null)
				this.LinkClicked(this, eArgs);
		}

		private void _splitView_WebBrowserMouseMove(object sender, WebBrowserMouseEventArgs eArgs)
		{
			if (this.WebBrowserMouseMove != null)
				this.WebBrowserMouseMove(this, eArgs);
		}

		private void _splitView_WebBrowserMouseLeave(object sender, HtmlElementEventArgs e)
		{
			if (this.WebBrowserMouseLeave != null)
				this.WebBrowserMouseLeave(this, e);
		}

		#region CodeDom

		// Required for Designer to work
		/// <summary>
		///     Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is null for a page built with the parameterless constructor, hence the
			// check before disposing it.
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
