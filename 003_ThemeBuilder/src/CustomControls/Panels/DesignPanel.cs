using System;
using System.Collections;
using System.Windows.Forms;
using C1.Win.C1Command;

using ThemeBuilder.Properties;
using ThemeBuilder.UserControls;

namespace ThemeBuilder.CustomControls.Panels
{
	public class DesignPanel : C1DockingTab
	{
		#region Fields (9)

		private StartPage _startPage;
		private Hashtable _existedSplitViews = new Hashtable ();

		#endregion


		#region Constructors (1)

		public DesignPanel ()
		{
			InitializeComponent ();

			base.CanCloseTabs = true;
			base.CanMoveTabs = true;

			base.TabStyle = TabStyleEnum.Alt2007;
			base.VisualStyleBase = VisualStyle.Office2007Blue;
			base.SelectedIndexChanged += new EventHandler (DesignPanel_SelectedIndexChanged);

			// The start page is created once here and stays the only non-SplitView tab.
			CreateStartPage ();
		}

		#endregion


		#region Events and Delegates (8)

		internal event EventHandler SelectionChanged;

		internal event EventHandler CssTextChanged;

		internal event CanvasLoadCompletedEventHandler CanvasLoadCompleted;

		internal event StartPageActionEventHandler StartPageAction;

		internal event LinkLabelClickedEventHandler LinkClicked;

	    internal event SelectedSelectorChangedEventHandler SelectedSelectorChanged;

		internal event WebBrowserMouseEventHandler WebBrowserMouseMove;

		internal event HtmlElementEventHandler WebBrowserMouseLeave;

		internal event EventHandler TabPageChanged;

		#endregion


		#region Properties (3)

		/// <summary>
		/// Null while the start page or any other non-SplitView tab is selected; callers that act
		/// on the current file check for null first.
		/// </summary>
		internal SplitView SplitView
		{
			get
			{
				if (this.SelectedTab is SplitView)
				{
					return this.SelectedTab as SplitView;
				}

				return null;
			}
		}

		#endregion


		#region Methods (18)

		private void InitializeChildControls ()
		{
			CreateStartPage ();
		}

		/// <summary>
		/// Create default tab page which shows start page
		/// </summary>
		private void CreateStartPage ()
		{
			C1DockingTabPage startPage = new C1DockingTabPage ();
			startPage.TabIndex = 0;
			startPage.Text = Resources.StartTabPageTitle;
			startPage.Name = "foxy_startPage";
			base.Controls.Add (startPage);

			_startPage = new StartPage ();
			_startPage.StartPageAction += new StartPageActionEventHandler(startPage_StartPageAction);
			_startPage.Dock = DockStyle.Fill;
			startPage.Controls.Add (_startPage);
		}

		/// <summary>
		/// Get the key of tab page in hash table by the specified tab page.
		/// </summary>
		/// <param name="page"></param>
		/// <returns></returns>
		private string GetTabKeyByTabPage (C1DockingTabPage page)
		{
			// A linear search by value, because the table maps path to page and closing a tab
			// supplies only the page.
			foreach (string key in _existedSplitViews.Keys)
			{
				if (_existedSplitViews[key].Equals (page))
				{
					return key;
				}
			}

			return string.Empty;
		}
		#endregion

		#region Events (2)

		protected override void OnTabPageClosed (TabPageEventArgs e)
		{
			base.OnTabPageClosed (e);

			// GetTabKeyByTabPage returns an empty string for pages not in the table, such as the
			// start page, so closing those leaves the table untouched and raises no change event.
			string key = GetTabKeyByTabPage (e.TabPage);

			if (key.Equals (string.Empty))
			{
				return;
			}

			// Removing the key lets CreateSplitView build a fresh view the next time the same path
			// is opened; without it the closed page would be reselected.
			_existedSplitViews.Remove (key);

				// hack directory: if the UI displays more than 8 file tabs in one line, 
				//when the UI deletes one file tab, the new UI displays the tab which is more than 8 .

			base.ScrollToSelectedTab ();

			// If the closed page was the selected one, the selection moves and
			// SelectedIndexChanged reports it; only when another page closed is the change raised
			// here.
			if (!e.TabPage.Equals (base.SelectedTab))
			{
				OnTabPageChanged (EventArgs.Empty);
			}
		}

		#endregion

		#region Public Methods (5)

		/// <summary>
		/// Call this method to update css text
		/// </summary>
		/// <param name="cssText"></param>
		public void UpdateCssText (string realSelector, int count, string cssText)
		{
			// No null check here: calling this while the start page is selected throws.
			this.SplitView.UpdateCssText (realSelector, count, cssText);
		}

		/// <summary>
		/// Create a new splitView
		/// </summary>
		/// <param name="fullPath"></param>
		/// <param name="caption">Specify the caption of the DockingTabPage to create</param>
		/// <param name="visualStyle">style folder name</param>
		/// <param name="controlName">current control name</param>
		/// <param name="url"></param>
		public void CreateSplitView (string fullPath, ViewMode viewMode, string caption, string visualStyle, string controlName, Uri url, string fileName, bool readOnly)
		{
			SplitView view = null;

			//if the file has been opened, we should activate it
			if (_existedSplitViews.ContainsKey (fullPath))
			{
				view = _existedSplitViews[fullPath] as SplitView;
				base.SelectedTab = view;
				SwitchViewMode (viewMode);
			}
			else
			{
				view = new SplitView (caption, viewMode, visualStyle, controlName, url, fileName, readOnly);
				view.CanvasLoadCompleted += new CanvasLoadCompletedEventHandler (splitView_CanvasLoadCompleted);
				view.SelectionChanged += new EventHandler (splitView_SelectionChanged);
				view.CssTextChanged += new EventHandler (splitView_CssTextChanged);
				view.LinkClicked += new LinkLabelClickedEventHandler (splitView_LinkClicked);
				view.SelectedSelectorChanged += new SelectedSelectorChangedEventHandler (splitView_SelectedSelectorChanged);
				view.WebBrowserMouseMove += new WebBrowserMouseEventHandler (splitView_WebBrowserMouseMove);
				view.WebBrowserMouseLeave += new HtmlElementEventHandler (splitView_WebBrowserMouseLeave);
				// The page name is built from the caption, so two files with the same caption get
				// the same Name even though their paths differ.
				view.Name = "foxy_" + caption + "page";

				// The path is recorded before the page is inserted and selected, so a handler run
				// by the selection change already sees it as open.
				_existedSplitViews.Add (fullPath, view);
				// New views go in at index 0, to the left of older tabs and the start page.
				base.TabPages.Insert (0, view);
				base.SelectedTab = view;
			}

			base.ScrollToSelectedTab ();
		}

		/// <summary>
		/// Determine whether the file at the specified path has been opened
		/// </summary>
		/// <param name="fullPath"></param>
		/// <returns></returns>
		public bool IsViewExisted (string	fullPath)
		{
			return _existedSplitViews.Contains (fullPath);
		}

		/// <summary>
		/// Get a arrayList of SplitViews whose visual styles and control names are the specified visual style and control name
		/// </summary>
		/// <param name="visualStyle"></param>
		/// <param name="controlName"></param>
		/// <returns></returns>
		public ArrayList GetSplitViewByVisualStyle (string visualStyle, string controlName)
		{
			ArrayList list = new ArrayList ();
			SplitView view;

			// Only SplitView pages are compared; the start page is a plain C1DockingTabPage and is
			// skipped.
			foreach (C1DockingTabPage page in base.TabPages)
			{
				if (page is SplitView)
				{
					view = page as SplitView;
					if (view.VisualStyle.Equals (visualStyle) && view.ControlName.Equals (controlName))
					{
						list.Add (view);
					}
				}
			}

			return list;
		}

		#endregion

		#region Private Methods (10)

		private void splitView_CanvasLoadCompleted (object sender, CanvasLoadCompletedEventArgs e)
		{
			if (CanvasLoadCompleted != null)
			{
				CanvasLoadCompleted (this, e);
			}
		}

		/// <summary>
		/// Occures if the selection on the splitview changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void splitView_SelectionChanged (object sender, EventArgs e)
		{
			if (SelectionChanged != null)
			{
				// The sending split view is passed on as sender, while CssTextChanged,
				// CanvasLoadCompleted and the mouse events are forwarded with this panel as
				// sender.
				SelectionChanged (sender, e);
			}
		}

		private void splitView_SelectedSelectorChanged (object sender, SelectedSelectorChangedEventArgs eArgs)
		{
			if (SelectedSelectorChanged != null)
			{
				SelectedSelectorChanged (sender, eArgs);
			}
		}

		private void splitView_CssTextChanged (object sender, EventArgs e)
		{
			if (CssTextChanged != null)
			{
				CssTextChanged (this, e);
			}
		}

		/// <summary>
		/// Occure when tab page changed,
		/// </summary>
		/// <param name="eArgs"></param>
		private void OnTabPageChanged (EventArgs eArgs)
		{
			if (TabPageChanged != null)
			{
				TabPageChanged (this, eArgs);
			}
		}

		private void startPage_StartPageAction (object sender, StartPageActionEventArgs eArgs)
		{
			if (StartPageAction != null)
			{
				StartPageAction (sender, eArgs);
			}
		}

		private void splitView_LinkClicked (object sender, LinkLabelClickedEventArgs eArgs)
		{
			if (LinkClicked != null)
			{
				LinkClicked (sender, eArgs);
			}
		}

		private void splitView_WebBrowserMouseMove (object sender, WebBrowserMouseEventArgs eArgs)
		{
			if (WebBrowserMouseMove != null)
			{
				WebBrowserMouseMove(this, eArgs);
			}
		}

		private void splitView_WebBrowserMouseLeave (object sender, HtmlElementEventArgs e)
		{
			if (WebBrowserMouseLeave != null)
			{
				WebBrowserMouseLeave (this, e);
			}
		}

		/// <summary>
		/// Switch the quickview and codevoew of the current split page.
		/// </summary>
		internal void SwitchViewMode (ViewMode viewMode)
		{
			// An empty selector and a count of -1 are passed when no selector is being targeted.
			SwitchViewMode (viewMode, string.Empty, -1);
		}

		internal void SwitchViewMode(ViewMode viewMode, string realSelector, int sameSelectorCount)
		{
			if (this.SplitView == null)
			{
				return;
			}

			this.SplitView.SwitchViewMode (viewMode, realSelector, sameSelectorCount);
		}

		private void DesignPanel_SelectedIndexChanged(object sender, EventArgs eArgs)
		{
			// Moving onto the start page raises no TabPageChanged; only selecting a split view
			// does.
			if (this.SplitView == null)
			{
				return;
			}

			OnTabPageChanged (eArgs);
		}
		#endregion

		#region Public Methods (2)

		internal void ZoomDesignPanel(int value)
		{
			// Zooming has no effect while no split view is selected.
			if (this.SplitView != null)
			{
				this.SplitView.ZoomWebBrowser (value);
			}
		}

		internal void UpdateRecentVisualStyles (ArrayList recentVisualStyles)
		{
			if (_startPage != null)
			{
				_startPage.UpdateRecentVisualStyles (recentVisualStyles);
			}
		}

		#endregion

		#region IDisposable Members (1)

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}

			base.Dispose (disposing);
		}

		#endregion

		#region Custom Code (1)

		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
		}

		private System.ComponentModel.IContainer components;
		#endregion
	}
}
