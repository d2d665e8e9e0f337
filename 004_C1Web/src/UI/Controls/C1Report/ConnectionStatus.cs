namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// Connection status with report service.
	/// </summary>
	public enum ConnectionStatus
	{
		/// <summary>
		/// Idle - waiting for next report update.
		/// </summary>
		Idle,
		/// <summary>
		/// Normal connection quality.
		/// </summary>
		Normal,
		/// <summary>
		/// Low connection quality.
		/// </summary>
		Low,
		/// <summary>
		/// Connection warning.
		/// </summary>
		Warning,
		/// <summary>
		/// Connection fail.
		/// </summary>
		Fail
	}
}
