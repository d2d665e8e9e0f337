namespace C1.Web.UI.Controls.C1Report.ReportService
{
	/// <summary>
	/// Defines recursion policy of document locks.
	/// </summary>
	public enum LockRecursionPolicy
	{
		/// <summary>
		/// Locks are not recursive.
		/// </summary>
		NoRecursion,
		/// <summary>
		/// Locks are recursive and stackable.
		/// </summary>
		SupportsRecursion
	}
}
