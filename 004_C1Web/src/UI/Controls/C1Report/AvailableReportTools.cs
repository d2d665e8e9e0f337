using System;

namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// Available Report Tools for C1ReportViewer
	/// </summary>
	[Flags]
	public enum AvailableReportTools : short
	{
		/// <summary>
		/// None
		/// </summary>
		None,
		/// <summary>
		/// Show report outline tool
		/// </summary>
		Outline,
		/// <summary>
		/// Show report search tool
		/// </summary>
		Search,
		/// <summary>
		/// All tools
		/// </summary>
		All = Outline | Search,
	}
}
