/*
 * Template that adds a new C1ReportPane for the given viewer to the instantiating container, once
 * per InstantiateIn call.
 */
using System.Web.UI;

namespace C1.Web.UI.Controls.C1Report.UI
{
	public class C1ReportPaneTemplate : ITemplate
	{
		private C1ReportViewer _reportViewer;

		public C1ReportPaneTemplate(C1ReportViewer reportViewer)
			: base()
		{
			_reportViewer = reportViewer;
		}

		public void InstantiateIn(System.Web.UI.Control control)
		{
			C1ReportPane reportPane = new C1ReportPane(this._reportViewer);
			control.Controls.Add(reportPane);
		}
	}
}
