namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// Viewer's generating state and startup mode.
	/// </summary>
	public enum GeneratingState
	{
		/// <summary>
		/// Ready to use.
		/// </summary>
		/// <remarks>The viewer is ready to use; updating of the document completed.</remarks>
		Ready,
		/// <summary>
		/// Generation required.
		/// </summary>
		/// <remarks>The viewer is generating document pages; updating in progress.</remarks>
		GeneratingPages,
		/// <summary>
		/// Partial report view.
		/// </summary>
		UpdatingPages
	}
}
