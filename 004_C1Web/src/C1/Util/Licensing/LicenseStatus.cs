namespace C1.Util.Licensing
{
	/// <summary>
	/// Indicates whether this component is properly licensed.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
	internal enum LicenseStatus
	{
		/// <summary>
		/// Component is properly licensed.
		/// </summary>
		Valid,
		/// <summary>
		/// Component license expired. 
		/// </summary>
		Expired,
		/// <summary>
		/// Component is not licensed.
		/// </summary>
		Unlicensed,
	}
}
