namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// Pages print range subset
	/// </summary>
	public enum PrintRangeSubset
	{
		/// <summary>
		/// Print all pages
		/// </summary>
		All,
		/// <summary>
		/// Print odd pages
		/// </summary>
		Odd,
		/// <summary>
		/// Print even pages
		/// </summary>
		Even
	}
}
