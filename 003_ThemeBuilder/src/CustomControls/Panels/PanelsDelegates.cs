namespace ThemeBuilder.CustomControls.Panels
{
	// ControlPanelNodeClickEventHandler.
	internal delegate void ControlPanelNodeClickEventHandler( object sender, ControlPanelNodeClickEventArgs eArgs );

	// HtmlElementClickEventHandler.
	internal delegate void HtmlElementClickEventHandler( object sender, HtmlElementClickEventArgs eArgs );
}
