using System;
using System.ComponentModel;

namespace C1.Web.iPhone.Design
{
    /// <summary>
    /// Offers the usual patterns of C1Calendar.CalendarTitle in a property grid, while any other
    /// pattern may still be typed. The format items are {0} the month shown, {1} the first month,
    /// {2} the last month and {3} the number of months.
    /// </summary>
    public class CalendarTitleConverter : StringConverter
    {
        private static readonly string[] Titles =
            { "{0:MMMM yyyy}", "{0:MMM yyyy}", "{0:MM/yyyy}", "{0:yyyy MMMM}", "{1:MMMM yyyy} - {2:MMMM yyyy}" };

        protected virtual string[] Patterns
        {
            get { return Titles; }
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(Patterns);
        }
    }

    /// <summary>
    /// Offers the usual patterns of C1Calendar.MonthViewTitle, the title of one month view.
    /// </summary>
    public class MonthViewTitleConverter : CalendarTitleConverter
    {
        private static readonly string[] Titles = { "{0:MMMM yyyy}", "{0:MMMM}", "{0:MMM yyyy}", "{0:MM/yyyy}" };

        protected override string[] Patterns
        {
            get { return Titles; }
        }
    }
}
