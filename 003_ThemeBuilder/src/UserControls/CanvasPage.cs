namespace ThemeBuilder.UserControls
{
	// BoxValueChangedEventHandler.
	internal delegate void BoxValueChangedEventHandler( object sender, BoxValueChangedEventArgs eArgs );

	// CanvasLoadCompletedEventHandler.
	internal delegate void CanvasLoadCompletedEventHandler( object sender, CanvasLoadCompletedEventArgs eArgs );

	// LinkLabelClickedEventHandler.
	internal delegate void LinkLabelClickedEventHandler( object sender, LinkLabelClickedEventArgs eArgs );

	// SelectedSelectorChangedEventHandler.
	internal delegate void SelectedSelectorChangedEventHandler( object sender, SelectedSelectorChangedEventArgs eArgs );

	// StartPageActionEventHandler.
	internal delegate void StartPageActionEventHandler( object sender, StartPageActionEventArgs eArgs );

	// UnitChangedEventHandler.
	public delegate void UnitChangedEventHandler( object sender, UnitChangedEventArgs eArgs );

	// WebBrowserMouseEventHandler.
	internal delegate void WebBrowserMouseEventHandler( object sender, WebBrowserMouseEventArgs eArgs );
}
