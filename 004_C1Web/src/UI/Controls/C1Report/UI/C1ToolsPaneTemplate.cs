/*
 * Template that creates a C1ToolsPane for the viewer and keeps a reference to it, reachable
 * through ToolsPane after instantiation.
 */
using System.Web.UI;

namespace C1.Web.UI.Controls.C1Report.UI
{
	public class C1ToolsPaneTemplate : ITemplate
	{
		private C1ReportViewer _reportViewer;
		private C1ToolsPane _toolsPane;

		public C1ToolsPaneTemplate(C1ReportViewer reportViewer)
			: base()
		{
			_reportViewer = reportViewer;
		}

		/// <summary>
		/// Null until InstantiateIn runs; each later call replaces it with the newest pane.
		/// </summary>
		public C1ToolsPane ToolsPane
		{
			get
			{
				return this._toolsPane;
			}
		}

		public void InstantiateIn(System.Web.UI.Control control)
		{
			_toolsPane = new C1ToolsPane(_reportViewer);
			control.Controls.Add(_toolsPane);
		}
	}
}
