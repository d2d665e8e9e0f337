namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// Report tools that can be displayed by C1ReportViewer
	/// </summary>
	public enum ReportTools : short
	{
		/// <summary>
		/// No tool expanded
		/// </summary>
		None = -1,
		/// <summary>
		/// Show report outline tool
		/// </summary>
		Outline = 0,
		/// <summary>
		/// Show report search tool
		/// </summary>
		Search = 1
	}
}
