namespace C1.Web.iPhone.C1Button
{
    /// <summary>
    /// Specifies the type of a button.
    /// </summary>
    public enum C1ButtonType
    {
        /// <summary>
        /// The numbers are explicit. Standard, not Back, is 4, and the default 0 is Back.
        /// </summary>
        Back = 0,
        Destructive = 1,
        Forward = 2,
        Immediate = 3,
        Standard = 4,
        Primary = 5,
        TextOnly = 6
    }

    /// <summary>
    /// Specifies the position of an image.
    /// </summary>
    public enum ImagePosition
    {
        /// <summary>
        /// This enum has no Auto member, so the default value 0 means Left.
        /// </summary>
        Left = 0,
        Right = 1
    }
}
