using System;

namespace C1.Web.iPhone.C1Calendar
{
    /// <summary>
    /// The states of one day cell of the month grid, combined as bits. C1Calendar.GetDayCss turns
    /// them into the cell's CSS classes and CanHaveDayState tells which days may take a state.
    /// </summary>
    [Flags]
    internal enum DayStateFlags
    {
        None = 0,
        /// <summary>Saturday or Sunday.</summary>
        WeekEnd = 1,
        /// <summary>The day belongs to the month before or after the displayed one.</summary>
        OtherMonth = 2,
        /// <summary>The day lies before MinDate or after MaxDate.</summary>
        OutOfRange = 4,
        /// <summary>An other-month cell left empty because ShowOtherMonthDays is false.</summary>
        Gap = 8,
        /// <summary>The day is in DisabledDates.</summary>
        Disabled = 16,
        Today = 32,
        /// <summary>The day is in SelectedDates.</summary>
        Selected = 64,
        /// <summary>The day is in CustomDays.</summary>
        Custom = 128
    }
}
