/*
 * Panel for the outline tool. When child controls are created, it adds a status label followed by
 * a tree view styled through the viewer. INamingContainer scopes child IDs such as OutlineToolTree
 * under this panel, and visual style updates reach the tree only once it exists.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using C1.Web.UI.Controls.C1TreeView;
using C1.Web.UI.Interfaces;

namespace C1.Web.UI.Controls.C1Report.UI.Tools
{
	using C1TreeView = C1.Web.UI.Controls.C1TreeView.C1TreeView;
	public class C1OutlineTool : Panel, INamingContainer
	{
		private C1ReportViewer _reportViewer;
		private C1TreeView _treeView;

		public C1OutlineTool(C1ReportViewer reportViewer)
			: base()
		{
			this._reportViewer = reportViewer;
			this.CssClass = "C1OutlineToolContainer";
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			this._treeView = new C1TreeView("LICENSE_KEY_PLACEHOLDER");
			this._treeView.ID = "OutlineToolTree";
			this._treeView.CssClass = "C1OutlineToolTree";
			this._reportViewer.ApplyVisualStyle(this._treeView);

			// Added before the tree, so the label renders ahead of it.
			this.Controls.Add(
				new Label() { CssClass = "C1StatusLabel" });

			Controls.Add(this._treeView);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			base.RenderContents(writer);
		}

		#region *** Visual Styles

		internal void ApplyVisualStyle(string visualStyle, bool useEmbeddedVisualStyles, string visualStylePath)
		{
			// Skipped until CreateChildControls has built the tree.
			if (this._treeView != null)
				this.ApplyVisualStyle(this._treeView, visualStyle, useEmbeddedVisualStyles, visualStylePath);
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
