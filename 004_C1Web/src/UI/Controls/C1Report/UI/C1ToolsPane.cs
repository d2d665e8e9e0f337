/*
 * Builds the side pane of report tools: a bottom tab strip with one tab per available tool, linked
 * to a multipage holding a page view for each tool. Outline and search are added to both in the
 * same order, so one index selects the matching tab and page. The initial index follows the
 * viewer's ExpandedTool, and visual style settings can later be pushed to whichever children
 * exist.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

using C1.Web.UI.Controls.C1TabStrip;
using C1.Web.UI.Controls.C1MultiPage;
using C1.Web.UI.Controls.C1Report.UI.Tools;
using C1.Web.UI.Controls.C1Report.ReportService;
using C1.Web.UI.Interfaces;

namespace C1.Web.UI.Controls.C1Report.UI
{
	using C1TabStrip = C1.Web.UI.Controls.C1TabStrip.C1TabStrip;
	using C1MultiPage = C1.Web.UI.Controls.C1MultiPage.C1MultiPage;
	public class C1ToolsPane : Panel
	{
		private C1ReportViewer _reportViewer;
		private C1MultiPage _multiPage;
		private C1TabStrip _tabStrip;

		private C1SearchTool _searchTool;
		private C1OutlineTool _outlineTool;

		public C1ToolsPane(C1ReportViewer reportViewer)
			: base()
		{
			_reportViewer = reportViewer;
			this.CssClass = "C1ToolsPane";
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			base.RenderContents(writer);
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			this._tabStrip = new C1TabStrip("LICENSE_KEY_PLACEHOLDER");
			_reportViewer.ApplyVisualStyle(_tabStrip);

			this._tabStrip.ID = "ToolsTabStrip";
			this._tabStrip.Direction = TabDirection.Bottom;

			// Index of the tab to select; it stays 0 unless a branch below picks its tool.
			int selTabIdx = 0;

			// Create outline tool
			if (_reportViewer.IsToolAvailable(AvailableReportTools.Outline))
			{
				this._tabStrip.Tabs.Add(new C1Tab() { ImageUrl = this._reportViewer.ResolveResourceInternal("res:button32x32_outline.png"), Value = "OutlineTool", ID = "OutlineTool" });
				// Outline is chosen when no tool is expanded. With both tools present and
				// ExpandedTool set to Search, outline sits at 0 and search at 1, so 1 is selected.
				if (_reportViewer.ExpandedTool == ReportTools.None)
					selTabIdx = this._tabStrip.Tabs.Count - 1;
			}

			// Create search tool
			if (_reportViewer.IsToolAvailable(AvailableReportTools.Search))
			{
				this._tabStrip.Tabs.Add(new C1Tab() { ImageUrl = this._reportViewer.ResolveResourceInternal("res:button32x32_search.png"), Value = "SearchTool", ID = "SearchTool" });
				if (_reportViewer.ExpandedTool == ReportTools.Search)
					selTabIdx = this._tabStrip.Tabs.Count - 1;
			}

			this.Controls.Add(this._tabStrip);

			this._multiPage = new C1MultiPage("LICENSE_KEY_PLACEHOLDER");
			_reportViewer.ApplyVisualStyle(_multiPage);

			this._multiPage.Animation = PageSwitchEffect.SlideDown;
			this._multiPage.ID = "ToolsMultiPage";
			// Links the strip to the multipage by the ID assigned just above.
			this._tabStrip.MultiPageID = this._multiPage.ID;
			this._multiPage.CssClass = "C1ToolsMultiPage";

			if (_reportViewer.IsToolAvailable(AvailableReportTools.Outline))
			{
				// Value and ID match the outline tab's so this page view pairs with it.
				C1PageView outlineHack = new C1PageView() { Value = "OutlineTool", ID = "OutlineTool" };
				this._outlineTool = new C1OutlineTool(_reportViewer);
				outlineHack.Controls.Add(this._outlineTool);

				this._multiPage.Controls.Add(outlineHack);
			}

			if (_reportViewer.IsToolAvailable(AvailableReportTools.Search))
			{
				C1PageView searchHack = new C1PageView() { Value = "SearchTool", ID = "SearchTool" };
				this._searchTool = new C1Report.UI.Tools.C1SearchTool(_reportViewer);
				searchHack.Controls.Add(this._searchTool);

				this._multiPage.Controls.Add(searchHack);
			}

			this.Controls.Add(_multiPage);

			// Setting the same index on both keeps tab and page in step; this relies on tabs and
			// page views having been added in the same order.
			this._tabStrip.SelectedIndex = selTabIdx;
			this._multiPage.SelectedIndex = selTabIdx;
		}

		#region *** Visual Styles

		/// <summary>
		/// Children exist only after CreateChildControls, hence the null checks; the search tool
		/// gets no style here.
		/// </summary>
		internal void ApplyVisualStyle(string visualStyle, bool useEmbeddedVisualStyles, string visualStylePath)
		{
			if (this._multiPage != null)
				this.ApplyVisualStyle(this._multiPage, visualStyle, useEmbeddedVisualStyles, visualStylePath);

			if (this._tabStrip != null)
				this.ApplyVisualStyle(this._tabStrip, visualStyle, useEmbeddedVisualStyles, visualStylePath);

			if (this._outlineTool != null)
				this._outlineTool.ApplyVisualStyle(visualStyle, useEmbeddedVisualStyles, visualStylePath); 
		}

		internal void ApplyVisualStyle(IC1ThemeSupport themeableControl, string visualStyle, bool useEmbeddedVisualStyles, string visualStylePath)
		{
			themeableControl.VisualStyle = visualStyle;
			themeableControl.UseEmbeddedVisualStyles = useEmbeddedVisualStyles;
			themeableControl.VisualStylePath = visualStylePath;
		}

		#endregion // *** Visual Styles

	}
}
