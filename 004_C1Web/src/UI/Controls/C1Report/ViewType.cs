using C1.Web.UI.Controls.C1Report.ReportService;

namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// Report pages view type.
	/// </summary>
	public enum ViewType
	{
		/// <summary>
		/// Page image based view.
		/// </summary>
		PageImages,
		/// <summary>
		/// Unpaged HTML view.
		/// </summary>
		UnpagedHtml
	}
}
