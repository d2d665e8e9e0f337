namespace ThemeBuilder.UserControls.Panels
{
	// ViewInBrowserEventHandler.
	internal delegate void ViewInBrowserEventHandler( object sender, ViewInBrowserEventArgs eArgs );

	// ViewInFoxyVSDEventHandler.
	internal delegate void ViewInFoxyVSDEventHandler( object sender, ViewInFoxyVSDEventArgs eArgs );

	// VisualStyleChangedEventHandler.
	internal delegate void VisualStyleChangedEventHandler( object sender, VisualStyleChangedEventArgs eArgs );
}
