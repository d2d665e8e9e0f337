namespace C1.Web.iPhone.C1PickerView
{
    /// <summary>
    /// Specifies the position of an image.
    /// </summary>
    public enum ImagePosition
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left = 0,
        /// <summary>
        /// Right.
        /// </summary>
        Right = 1
    }

    /// <summary>
    /// Represents the method that handles a change of the selected index.
    /// </summary>
    public delegate void SelectedIndexChangedHandler(SelectedIndexChangedArgs args);

    /// <summary>
    /// Represents the method that handles a pending change of the selected index.
    /// </summary>
    public delegate void SelectedIndexChangingHandler(SelectedIndexChangingArgs args);
}
