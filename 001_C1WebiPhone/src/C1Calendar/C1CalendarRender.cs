/*
 * Turns a C1Calendar's settings into the HTML of its title bar and month grid. renderContainer
 * reduces DisplayDate to the first of its month and hands that date to RenderTitle, when
 * ShowCalendarTitle is set, and then to RenderMonthView. Each grid cell takes its flags from
 * GetDayState; the calendar's GetDayCss turns them into classes, and the cell carries its date in
 * invariant yyyy-MM-dd form. The renderer keeps no state beyond the calendar it reads options,
 * titles, date lists and custom days from.
 */
using System;
using System.Globalization;
using System.Web.UI;

namespace C1.Web.iPhone.C1Calendar
{
    /// <summary>
    /// Writes the inside of a C1Calendar element: the calendar title with the month navigator,
    /// the week day names and the month grid of DisplayDate. The client script
    /// (C1CalendarClient.js) builds the same markup when it moves to another month, and reads the
    /// date of a clicked cell from its data-date attribute.
    /// </summary>
    internal class C1CalendarRender
    {
        private readonly C1Calendar _calendar;

        internal C1CalendarRender(C1Calendar calendar)
        {
            _calendar = calendar;
        }

        /// <summary>
        /// Renders the title and the month view of DisplayDate.
        /// </summary>
        internal void renderContainer(HtmlTextWriter writer)
        {
            // Dropping the day and time makes every date in the grid a midnight value, so later
            // comparisons with DateTime.Today and the date lists match on whole days.
            DateTime month = new DateTime(_calendar.DisplayDate.Year, _calendar.DisplayDate.Month, 1);
            if (_calendar.ShowCalendarTitle)
            {
                RenderTitle(writer, month);
            }
            RenderMonthView(writer, month);
        }

        private void RenderTitle(HtmlTextWriter writer, DateTime month)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "CalendarTitle");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (_calendar.ShowMonthNavigator)
            {
                // Written with Write, not WriteEncodedText, so the entity reaches the browser as
                // markup rather than as escaped text.
                RenderNavButton(writer, "NavPrev", "&lsaquo;");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "TitleText");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.WriteEncodedText(_calendar.GetVisibleTitle(true, month));
            writer.RenderEndTag();
            if (_calendar.ShowMonthNavigator)
            {
                RenderNavButton(writer, "NavNext", "&rsaquo;");
            }
            writer.RenderEndTag();
        }

        private static void RenderNavButton(HtmlTextWriter writer, string cssClass, string text)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(text);
            writer.RenderEndTag();
        }

        /// <summary>
        /// The grid starts on the culture's first day of week on or before the first of the month
        /// and has as many rows of DayColumns days as the month needs.
        /// </summary>
        private void RenderMonthView(HtmlTextWriter writer, DateTime month)
        {
            int columns = _calendar.DayColumns;
            // The +7 keeps the difference from going negative before the modulo. Example: a month
            // starting on Sunday (0) with FirstDayOfWeek Monday (1) gives (0 - 1 + 7) % 7 = 6, so
            // the grid starts six days earlier.
            int offset = ((int)month.DayOfWeek - (int)_calendar.FirstDayOfWeek + 7) % 7;
            DateTime start = month.AddDays(-offset);
            int days = DateTime.DaysInMonth(month.Year, month.Month);
            // Ceiling division of the leading days plus the month's days. Example: offset 6, 31
            // days and 7 columns give (6 + 31 + 6) / 7 = 6 rows.
            int rows = (offset + days + columns - 1) / columns;

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "MonthView");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            // The per-month caption is left out in single day view.
            if (!_calendar.IsSingleDayView())
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "MonthViewTitle");
                writer.RenderBeginTag(HtmlTextWriterTag.Caption);
                writer.WriteEncodedText(_calendar.GetVisibleTitle(false, month));
                writer.RenderEndTag();
            }
            if (_calendar.ShowWeekDays)
            {
                string[] names = _calendar.AbbreviatedDayNames;
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                for (int c = 0; c < columns; c++)
                {
                    // Header names follow the days of the first row, so they start at
                    // FirstDayOfWeek; the names array is indexed by DayOfWeek, where Sunday is 0.
                    DayOfWeek day = start.AddDays(c).DayOfWeek;
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, IsWeekEnd(day) ? "WeekDay WeekEndDay" : "WeekDay");
                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                    writer.WriteEncodedText(names[(int)day]);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            for (int r = 0; r < rows; r++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                for (int c = 0; c < columns; c++)
                {
                    // Cells run on day after day, row after row, from start.
                    RenderDay(writer, start.AddDays(r * columns + c), month);
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        private void RenderDay(HtmlTextWriter writer, DateTime date, DateTime month)
        {
            DayStateFlags flags = GetDayState(date, month);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, _calendar.GetDayCss(flags, date));
            // The invariant culture keeps this attribute in one fixed format whatever the page
            // culture is.
            writer.AddAttribute("data-date", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            // A gap cell still gets its class and data-date but no content.
            if ((flags & DayStateFlags.Gap) == 0)
            {
                // GetCustomDay is called again only when GetDayState already found a custom day.
                C1CalendarDay custom = (flags & DayStateFlags.Custom) != 0 ? _calendar.GetCustomDay(date) : null;
                if (custom != null && !String.IsNullOrEmpty(custom.TemplateID))
                {
                    writer.Write(custom.Template);
                }
                else
                {
                    // With ZeroPadding, day 5 is written as "05"; otherwise it is written as "5".
                    writer.Write(_calendar.MonthDayFormat == MonthDayFormat.ZeroPadding
                        ? date.Day.ToString("00", CultureInfo.InvariantCulture)
                        : date.Day.ToString(CultureInfo.InvariantCulture));
                }
            }
            writer.RenderEndTag();
        }

        /// <summary>
        /// Other-month, out-of-range and disabled days take no state (C1Calendar.CanHaveDayState),
        /// so they are never shown as today, selected or custom.
        /// </summary>
        internal DayStateFlags GetDayState(DateTime date, DateTime month)
        {
            DayStateFlags flags = DayStateFlags.None;
            if (IsWeekEnd(date.DayOfWeek))
                flags |= DayStateFlags.WeekEnd;
            if (date.Month != month.Month || date.Year != month.Year)
            {
                flags |= DayStateFlags.OtherMonth;
                if (!_calendar.ShowOtherMonthDays)
                    flags |= DayStateFlags.Gap;
            }
            // Comparing against the Date parts means the time of day of MinDate and MaxDate does
            // not matter.
            if (date < _calendar.MinDate.Date || date > _calendar.MaxDate.Date)
                flags |= DayStateFlags.OutOfRange;
            if (_calendar.DisabledDates.Contains(date))
                flags |= DayStateFlags.Disabled;
            // This check sees only the flags set above, so Today, Selected and Custom must be
            // added after it and never decide it.
            if (_calendar.CanHaveDayState(flags))
            {
                if (date == DateTime.Today)
                    flags |= DayStateFlags.Today;
                if (_calendar.SelectedDates.Contains(date))
                    flags |= DayStateFlags.Selected;
                if (_calendar.GetCustomDay(date) != null)
                    flags |= DayStateFlags.Custom;
            }
            return flags;
        }

        private static bool IsWeekEnd(DayOfWeek day)
        {
            // Weekends are Saturday and Sunday whatever the culture is.
            return day == DayOfWeek.Saturday || day == DayOfWeek.Sunday;
        }
    }
}
