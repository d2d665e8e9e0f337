namespace ThemeBuilder.Utilities
{
	// Confirms an action on the given destination path.
	public delegate bool ConfirmMethod( string destPath );
}
