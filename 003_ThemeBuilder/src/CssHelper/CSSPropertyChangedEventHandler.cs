namespace ThemeBuilder.CssHelper
{
	// CSSPropertyChangedEventHandler.
	public delegate void CSSPropertyChangedEventHandler( object sender, CSSPropertyChangedEventArgs e );
}
