namespace C1.Web.iPhone.C1ViewPort
{
    /// <summary>
    /// Specifies the visibility of the left button.
    /// </summary>
    public enum C1LeftButtonVisibility
    {
        /// <summary>
        /// Auto is 0, so an unset value means the visibility is determined automatically.
        /// </summary>
        Auto = 0,
        Visible = 1,
        Hidden = 2
    }

    /// <summary>
    /// Specifies the type of the navigation bar.
    /// </summary>
    public enum C1NavigationBarType
    {
        /// <summary>
        /// The default value 0 is a plain title bar.
        /// </summary>
        TitleBar = 0,
        SegmentedButtons = 1
    }
}
