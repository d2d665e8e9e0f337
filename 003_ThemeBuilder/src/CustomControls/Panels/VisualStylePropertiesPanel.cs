/*
 * Builds two docking tab pages, exposed through DockingTabPages: one carries a VisualStylePanel
 * built from the supplied options, the other a CssPropertiesPanel. Events from the two inner
 * panels are re-raised on this control, so owners subscribe here rather than to the panels.
 * Requests to create style nodes, refresh the property window or select a selector go straight to
 * the matching inner panel. Tabs the user closes are recorded in a list that OnTabPageClosing
 * fills and ResetPanel empties after putting those pages back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

using ThemeBuilder.CssHelper;

using ThemeBuilder.CustomControls;
using ThemeBuilder.Properties;
using ThemeBuilder.UserControls.Panels;
using ThemeBuilder.Views;

namespace ThemeBuilder.CustomControls.Panels
{
	/// <summary>
	/// Summary description for VisualStylePropertiesPanel.
	/// </summary>
	public class VisualStylePropertiesPanel : C1.Win.C1Command.C1DockingTab
	{
		private VisualStylePanel visualStylePanel;
		private CssPropertiesPanel cssPropertiesPanel;

		private C1.Win.C1Command.C1DockingTabPage c1DTPVisualStyles;
		private C1.Win.C1Command.C1DockingTabPage c1DTPCssProperties;
    
    	/// <summary>
    	/// Pages closed by the user since the last ResetPanel; OnTabPageClosing adds each page at
    	/// most once, so a page closed twice is reinserted only once.
    	/// </summary>
    	private ArrayList _closedPages = new ArrayList();

		internal event ViewInFoxyVSDEventHandler ViewInFoxyVSD;
		internal event ViewInBrowserEventHandler ViewInBrowser;
		internal event RuleSelectedEventHandler RuleSelected;
		internal event VisualStyleChangedEventHandler FoxyVisualStyleChanged;
		internal event VisualStyleCreatedEventHandler VisualStyleCreated;

		public VisualStylePropertiesPanel(FoxyVSDOptions options)
		{
			// Initialize submodules before calling InitializeComponent()
			this.visualStylePanel = new VisualStylePanel(options);
			this.cssPropertiesPanel = new CssPropertiesPanel();

			// InitializeComponent adds both panels to their pages and sets their Dock, which would
			// dereference null if they were not created above.
			InitializeComponent();

			// The handlers below only forward each panel event to this control's own event of the
			// matching kind.
			this.visualStylePanel.ViewInFoxyVSD += new ViewInFoxyVSDEventHandler(this.visualStylePanel_ViewInFoxyVSD);
			this.visualStylePanel.ViewInBrowser += new ViewInBrowserEventHandler(this.visualStylePanel_ViewInBrowser);
			this.visualStylePanel.VisualStyleChanged += new VisualStyleChangedEventHandler(this.visualStylePanel_VisualStyleChanged);
			this.visualStylePanel.VisualStyleCreated += new VisualStyleCreatedEventHandler(this.visualStylePanel_VisualStyleCreated);
      		
			this.cssPropertiesPanel.RuleSelected += new RuleSelectedEventHandler(this.cssPropertiesPanel_RuleSelected);
		}

		internal ArrayList RuleStyles
		{
			get
			{
				return this.cssPropertiesPanel.RuleStyles;
			}
			set
			{
				this.cssPropertiesPanel.RuleStyles = value;
			}
		}

		/// <summary>
		/// Returns a new array on each call, with the visual styles page first and the CSS
		/// properties page second.
		/// </summary>
		internal C1.Win.C1Command.C1DockingTabPage[] DockingTabPages
		{
			get
			{
				return new C1.Win.C1Command.C1DockingTabPage [] {this.c1DTPVisualStyles, this.c1DTPCssProperties};
			}
		}

		private void visualStylePanel_ViewInBrowser(object sender, ViewInBrowserEventArgs eArgs)
		{
			if (this.ViewInBrowser != null)
				this.ViewInBrowser(sender, eArgs);
		}

		private void visualStylePanel_ViewInFoxyVSD(object sender, ViewInFoxyVSDEventArgs eArgs)
		{
			if (this.ViewInFoxyVSD != null)
				this.ViewInFoxyVSD(sender, eArgs);
		}

		private void visualStylePanel_VisualStyleChanged(object sender, VisualStyleChangedEventArgs eArgs)
		{
			if (this.FoxyVisualStyleChanged != null)
				this.FoxyVisualStyleChanged(sender, eArgs);
		}

		private void visualStylePanel_VisualStyleCreated(object sender, VisualStyleCreatedEventArgs eArgs)
		{
			if (this.VisualStyleCreated != null)
				this.VisualStyleCreated(sender, eArgs);
		}

		/// <summary>
		/// The visual style handlers pass the panel's sender on, but this one reports this control
		/// as the sender.
		/// </summary>
		private void cssPropertiesPanel_RuleSelected(object sender, RuleSelectedEventArgs eArgs)
		{
			if (this.RuleSelected != null)
				this.RuleSelected(this, eArgs);
		}
    
		protected override bool OnTabPageClosing(C1.Win.C1Command.TabPageCancelEventArgs e)
		{
			// The page is recorded before the base handler runs, so it is recorded whatever the
			// base returns.
			if (!this._closedPages.Contains(e.TabPage))
				this._closedPages.Add(e.TabPage);
      
			return base.OnTabPageClosing (e);
		}

		internal void CreateNewVisualStyleNode(string oldVisualStyle, string visualStyle, 
			string srcVisualStylePath, ArrayList includedControls, CustomStyleAction styleAction)
		{
			this.visualStylePanel.CreateNewVisualStyleNode(oldVisualStyle, visualStyle, 
				srcVisualStylePath, includedControls, styleAction);
		}

		internal void RefreshPropertyWindow()
		{
			if (this.cssPropertiesPanel != null)
			{
				this.cssPropertiesPanel.RefreshPropertyWindow ();
			}
		}

		internal void SelectSelector(int index)
		{
			if (this.cssPropertiesPanel != null)
			{
				this.cssPropertiesPanel.SelectSelector(index);
			}
		}

		internal void ResetCSSPropertyPanel()
		{
			this.cssPropertiesPanel.Reset();
		}

		/// <summary>
		/// Reinserts every page closed since the last reset at its own TabIndex, then makes the
		/// panel visible again and gives a collapsed auto-hide parent a usable width.
		/// </summary>
		internal void ResetPanel()
		{
      		foreach (C1.Win.C1Command.C1DockingTabPage c1DockingTabPage in this._closedPages)
      		{
	      		// Each page goes back at its own TabIndex, 0 for visual styles and 1 for CSS
	      		// properties; for example, if only the visual styles page was closed it is
	      		// inserted at 0, ahead of any page at index 1.
	      		this.TabPages.Insert(c1DockingTabPage.TabIndex, c1DockingTabPage);
      		}
			// Clearing stops a later ResetPanel from inserting the same pages a second time.
			this._closedPages.Clear();

			if (!this.Visible)
			{
				this.Show();
			}

			// Only a parent at zero width is resized; a parent with any other width keeps it.
			if (this.Parent != null && this.Parent.Width == 0)
			{
				this.Parent.Width = 200;	// Set width for autohidable panels
			}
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
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sets the tab strip's look and fills the two pages; the pages get TabIndex 0 and 1, which
		/// ResetPanel later uses as insertion positions.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.c1DTPVisualStyles = new C1.Win.C1Command.C1DockingTabPage();
			this.c1DTPCssProperties = new C1.Win.C1Command.C1DockingTabPage();

			// C1DockingTab
			this.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CanAutoHide = true;
			this.CanCloseTabs = true;
			this.CanMoveTabs = true;
			this.ShowCaption = true;
			this.ShowSingleTab = false;
			this.ShowTabList = true;
			this.Size = new System.Drawing.Size(191, 443);
			this.TabAreaSpacing = 3;
			this.TabIndex = 0;
			this.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.ActualSize;
			this.TabsSpacing = 5;
			this.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
			this.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
      
			// c1DTPVisualStyles
			this.c1DTPVisualStyles.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(241)), ((System.Byte)(250)));
			this.c1DTPVisualStyles.Controls.Add(this.visualStylePanel);
			this.c1DTPVisualStyles.TabIndex = 0;
			this.c1DTPVisualStyles.Text = Resources.VisualStylesTitle;
			this.c1DTPVisualStyles.Name = "foxy_vsPage";

			// c1DTPCssProperties
			this.c1DTPCssProperties.TabIndex = 1;
			this.c1DTPCssProperties.Controls.Add(this.cssPropertiesPanel);
			this.c1DTPCssProperties.Text = Resources.CSSProperties;
			this.c1DTPCssProperties.Name = "foxy_cssPropPage";

			// visualStylePanel
			this.visualStylePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.visualStylePanel.TabIndex = 0;

			// cssPropertiesPanel
			this.cssPropertiesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cssPropertiesPanel.TabIndex = 0;
		}

		#endregion
	}
}
