namespace ThemeBuilder.Views
{
	// VisualStyleCreatedEventHandler.
	internal delegate void VisualStyleCreatedEventHandler( object sender, VisualStyleCreatedEventArgs eArgs );

	// VisualStyleExportedEventHandler.
	internal delegate void VisualStyleExportedEventHandler( object sender, VisualStyleExportedEventArgs eArgs );
}
