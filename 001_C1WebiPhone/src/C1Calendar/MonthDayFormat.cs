namespace C1.Web.iPhone.C1Calendar
{
    /// <summary>
    /// Specifies how month days are formatted.
    /// </summary>
    public enum MonthDayFormat
    {
        /// <summary>
        /// The default value 0 means days are not padded.
        /// </summary>
        NoPadding = 0,
        ZeroPadding = 1
    }
}
