namespace C1.Web.iPhone.C1ViewScroller
{
    /// <summary>
    /// Specifies the scroll direction.
    /// </summary>
    public enum ScrollMode
    {
        /// <summary>
        /// TopLeft is its own value, not a combination of Top and Left.
        /// </summary>
        Top = 0,
        Left = 1,
        TopLeft = 2
    }
}
