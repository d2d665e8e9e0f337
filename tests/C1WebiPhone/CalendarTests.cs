/*
 * Tests the iPhone calendar control through pages it serves and posts back. Each page class builds
 * a calendar into a form; the tests fetch a page, change the JSON state found in the hidden c_data
 * field, post it back, then check the rendered day cells, the event log and the designer
 * converters. PostBack, Select, Day and Cell do this shared work, and every post goes to
 * CalendarPage.test, so its first argument must be that page's HTML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Web.UI;
using C1.Web.iPhone.C1Calendar;
using C1.Web.iPhone.C1MultiView;
using C1.Web.iPhone.Design;
using Xunit;

namespace Tests.C1WebiPhone
{
    /// <summary>
    /// The test page for rendering and post-backs: March 2024 is shown between 3 March and 20
    /// April, with 12 March disabled. The 22 March day names template "missing", which no
    /// DayTemplate has, and the tests expect that cell to be empty.
    /// </summary>
    public class CalendarPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1Calendar calendar = new C1Calendar();
            calendar.ID = "c";
            calendar.DisplayDate = new DateTime(2024, 3, 15);
            calendar.MinDate = new DateTime(2024, 3, 3);
            calendar.MaxDate = new DateTime(2024, 4, 20);
            calendar.DisabledDates.Add(new DateTime(2024, 3, 12));
            calendar.CustomDays.Add(new C1CalendarDay(new DateTime(2024, 3, 20), "Holiday"));
            calendar.CustomDays.Add(new C1CalendarDay(new DateTime(2024, 3, 21), "", "star"));
            calendar.CustomDays.Add(new C1CalendarDay(new DateTime(2024, 3, 22), "", "missing"));
            C1CalendarDayTemplate template = new C1CalendarDayTemplate();
            template.ID = "star";
            template.Content = new CompiledTemplateBuilder(c => c.Controls.Add(new LiteralControl("<b>21\u2605</b>")));
            calendar.DayTemplates.Add(template);
            // Both handlers log the calendar's date as yyyy-MM-dd. The tests read the log back and
            // expect entries ending in ";", such as "Selected 2024-03-14;".
            calendar.SelectedDatesChanged += (s, e) => Log("Selected " + calendar.SelectedDate.ToString("yyyy-MM-dd"));
            calendar.DisplayDateChanged += (s, e) => Log("Display " + calendar.DisplayDate.ToString("yyyy-MM-dd"));
            form.Controls.Add(calendar);
        }
    }

    /// <summary>
    /// German culture and five day columns, so the tests can check the weekday names, the title,
    /// the zero-padded day numbers and the 20% column width.
    /// </summary>
    public class CalendarOptionsPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1Calendar calendar = new C1Calendar();
            calendar.ID = "o";
            calendar.DisplayDate = new DateTime(2024, 3, 15);
            calendar.CultureInfo = new CultureInfo("de-DE");
            calendar.ShowOtherMonthDays = false;
            calendar.MonthDayFormat = MonthDayFormat.ZeroPadding;
            calendar.DayColumns = 5;
            form.Controls.Add(calendar);
        }
    }

    /// <summary>
    /// The calendar sits in the second view, which is not the one shown. The test expects its state
    /// field to be missing from the page.
    /// </summary>
    public class CalendarInHiddenViewPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1MultiView multiView = new C1MultiView();
            multiView.ID = "m";
            C1View first = new C1View();
            first.Controls.Add(new LiteralControl("First view"));
            C1View second = new C1View();
            C1Calendar calendar = new C1Calendar();
            calendar.ID = "hidden";
            calendar.SelectedDatesChanged += (s, e) => Log("Selected");
            second.Controls.Add(calendar);
            multiView.Views.Add(first);
            multiView.Views.Add(second);
            form.Controls.Add(multiView);
        }
    }

    public class CalendarTests
    {
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        /// <summary>
        /// UTC midnight, so JavaScriptSerializer writes the date as is and does not shift it by the
        /// machine's time zone.
        /// </summary>
        private static DateTime Day(int month, int day)
        {
            return new DateTime(2024, month, day, 0, 0, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// Posts the page back as the client script does: the changed JSON state of the calendar,
        /// its custom days without their templates, and, for an event, the calendar as the event
        /// target with "Select" or "Navigate".
        /// </summary>
        private static string PostBack(string first, Action<Dictionary<string, object>> change, string argument)
        {
            Dictionary<string, string> fields = WebHost.HiddenFields(first);
            // The state is a dictionary of values taken from JSON, and each of its custom days is
            // a dictionary too. The templates are removed before change runs, so the callback sees
            // the state without them.
            Dictionary<string, object> state = (Dictionary<string, object>)Json.DeserializeObject(fields["c_data"]);
            foreach (Dictionary<string, object> day in (object[])state["CustomDays"])
                day.Remove("Template");
            change(state);
            fields["c_data"] = Json.Serialize(state);
            // For an event, the target is the calendar's ID "c" and the argument is "Select" or
            // "Navigate". Both are empty for a plain post-back.
            fields["__EVENTTARGET"] = argument == null ? "" : "c";
            fields["__EVENTARGUMENT"] = argument ?? "";
            return WebHost.Post("CalendarPage.test", fields);
        }

        /// <summary>
        /// Callers must pass at least one date, because LastSelDate is read from the last element
        /// and an empty array would throw.
        /// </summary>
        private static void Select(Dictionary<string, object> state, params DateTime[] dates)
        {
            List<object> list = new List<object>();
            foreach (DateTime date in dates)
                list.Add(new Dictionary<string, object> { { "Date", date } });
            state["SelectedDates"] = list;
            state["LastSelDate"] = dates[dates.Length - 1];
        }

        /// <summary>
        /// Returns the class attribute of the cell for that yyyy-MM-dd date. It returns "" when no
        /// cell matches, because a failed match's group value is empty.
        /// </summary>
        private static string Cell(string html, string date)
        {
            return Regex.Match(html, "<td class=\"([^\"]*)\" data-date=\"" + date + "\">").Groups[1].Value;
        }

        [Fact]
        public void RendersTheMonthOfDisplayDateWithDisabledAndCustomDays()
        {
            // 1 March 2024 is a Friday and the culture's week starts on Sunday, so the grid runs
            // from 25 February to 6 April, six rows of seven. That is why 7 April is absent. Cells
            // before MinDate (3 March) get OutOfRangeDay, and each column is 100/7 = 14.29% wide.
            string html = WebHost.Get("CalendarPage.test");
            Assert.Contains("<div id=\"c\" class=\"C1Calendar_IPhone\">", html);
            Assert.Contains("<span class=\"TitleText\">March 2024</span>", html);
            Assert.Matches("<th class=\"WeekDay WeekEndDay\">Sun</th><th class=\"WeekDay\">Mon</th>", html);
            Assert.Equal("Day WeekEndDay OtherMonthDay OutOfRangeDay", Cell(html, "2024-02-25"));
            Assert.Equal("Day DisabledDay", Cell(html, "2024-03-12"));
            Assert.Equal("Day CustomDay Holiday", Cell(html, "2024-03-20"));
            Assert.Contains("data-date=\"2024-03-21\"><div id=\"star\">\t<b>21&#9733;</b></div></td>", html);
            Assert.Contains("data-date=\"2024-03-22\"></td>", html);
            Assert.Equal("Day WeekEndDay OtherMonthDay", Cell(html, "2024-04-06"));
            Assert.DoesNotContain("2024-04-07", html);
            Assert.Contains("#c .Day,#c .WeekDay{width:14.29%}", html);
            Assert.Contains("id=\"c_data\" name=\"c_data\"", html);
            Assert.Contains("$create(C1.Web.iPhone.C1Calendar.C1Calendar", html);
        }

        [Fact]
        public void CustomDaysSortByDateAndDayCollectionsCopyToArrays()
        {
            C1Calendar calendar = new C1Calendar();
            calendar.CustomDays.Add(new C1CalendarDay(new DateTime(2024, 3, 22), "Late"));
            calendar.CustomDays.Add(new C1CalendarDay(new DateTime(2024, 3, 20), "Early"));
            calendar.CustomDays.Sort();
            Assert.Equal(new[] { "Early", "Late" }, calendar.CustomDays.ToArray().Select(d => d.ClassName));
            calendar.DisabledDates.Add(new DateTime(2024, 3, 12, 9, 30, 0));
            Assert.Equal(new[] { new DateTime(2024, 3, 12) }, calendar.DisabledDates.ToArray());
        }

        [Fact]
        public void SelectPostBackTakesTheDateAndRaisesSelectedDatesChanged()
        {
            // The state selects 14 March and the event argument is "Select", so
            // SelectedDatesChanged logs once.
            string html = PostBack(WebHost.Get("CalendarPage.test"), s => Select(s, Day(3, 14)), "Select");
            Assert.Equal("Selected 2024-03-14;", WebHost.Log(html));
            Assert.Equal("Day SelectedDay", Cell(html, "2024-03-14"));

            // A post-back without an event logs nothing. The selection stays because the posted
            // state still holds it.
            html = PostBack(html, s => { }, null);
            Assert.Equal("", WebHost.Log(html));
            Assert.Equal("Day SelectedDay", Cell(html, "2024-03-14"));
        }

        [Fact]
        public void NavigatePostBackShowsTheNextMonthAndRaisesDisplayDateChanged()
        {
            // Moving DisplayDate to 1 April with "Navigate" raises DisplayDateChanged. April's
            // grid starts on Sunday 31 March, an other-month day; the Replace drops its weekend
            // class. 22 April lies after MaxDate.
            string html = PostBack(WebHost.Get("CalendarPage.test"), s => s["DisplayDate"] = Day(4, 1), "Navigate");
            Assert.Equal("Display 2024-04-01;", WebHost.Log(html));
            Assert.Contains("<span class=\"TitleText\">April 2024</span>", html);
            Assert.Equal("Day OtherMonthDay", Cell(html, "2024-03-31").Replace("WeekEndDay ", ""));
            Assert.Equal("Day", Cell(html, "2024-04-01"));
            Assert.Equal("Day OutOfRangeDay", Cell(html, "2024-04-22"));
        }

        [Fact]
        public void DaysOutOfRangeDisabledOrOfOtherMonthsTakeNoState()
        {
            // Of the five selected dates, only 14 and 20 March come back as SelectedDay. 29
            // February is outside the shown month and before MinDate, 1 March is before MinDate,
            // and 12 March is disabled.
            string html = PostBack(WebHost.Get("CalendarPage.test"),
                s => Select(s, Day(2, 29), Day(3, 1), Day(3, 12), Day(3, 14), Day(3, 20)), null);
            Assert.Equal("Day OtherMonthDay OutOfRangeDay", Cell(html, "2024-02-29"));
            Assert.Equal("Day OutOfRangeDay", Cell(html, "2024-03-01"));
            Assert.Equal("Day DisabledDay", Cell(html, "2024-03-12"));
            Assert.Equal("Day SelectedDay", Cell(html, "2024-03-14"));
            Assert.Equal("Day SelectedDay CustomDay Holiday", Cell(html, "2024-03-20"));
        }

        [Fact]
        public void CultureGivesFirstDayOfWeekAndTitleAndOptionsShapeTheGrid()
        {
            string html = WebHost.Get("CalendarOptionsPage.test");
            // The German title encodes the umlaut as an HTML entity. The header check first
            // removes line breaks with the whitespace around them, so that the row compares as a
            // single line.
            Assert.Contains("<span class=\"TitleText\">M&#228;rz 2024</span>", html);
            Assert.Contains("<tr><th class=\"WeekDay\">Mo</th><th class=\"WeekDay\">Di</th><th class=\"WeekDay\">Mi</th><th class=\"WeekDay\">Do</th><th class=\"WeekDay\">Fr</th></tr>",
                Regex.Replace(html, "\\s*\n\\s*", ""));
            // With ShowOtherMonthDays off, 26 February stays as an empty Gap cell in the Monday
            // column.
            Assert.Contains("<td class=\"Day OtherMonthDay Gap\" data-date=\"2024-02-26\"></td>", html);
            Assert.Contains("data-date=\"2024-03-01\">01</td>", html);
            // Five day columns make each 100/5 = 20% wide. The test expects eight tr tags: seven
            // plus one.
            Assert.Contains("#o .Day,#o .WeekDay{width:20%}", html);
            Assert.Equal(7 + 1, Regex.Matches(html, "<tr>").Count);
        }

        [Fact]
        public void TitlePropertiesOfferTheirPatternsThroughTheConvertersNamedByString()
        {
            // The converters are read through TypeDescriptor, as a designer reads them, so the
            // test covers the attribute that names each converter type.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(C1Calendar));
            TypeConverter calendarTitle = properties["CalendarTitle"].Converter;
            TypeConverter monthViewTitle = properties["MonthViewTitle"].Converter;
            Assert.IsType<CalendarTitleConverter>(calendarTitle);
            Assert.IsType<MonthViewTitleConverter>(monthViewTitle);
            // Not exclusive, so a user may type a title pattern other than those offered.
            Assert.False(calendarTitle.GetStandardValuesExclusive());
            Assert.Contains("{1:MMMM yyyy} - {2:MMMM yyyy}", calendarTitle.GetStandardValues().Cast<string>());
            Assert.Contains("{0:MMMM}", monthViewTitle.GetStandardValues().Cast<string>());
        }

        [Fact]
        public void PostBackWithTheCalendarInAViewNotShownAnswersWithThePage()
        {
            string first = WebHost.Get("CalendarInHiddenViewPage.test");
            // No hidden_data field is rendered for the calendar in the view that is not shown, so
            // the post-back sends no state for it. The page must still answer with the first view
            // and log nothing.
            Assert.DoesNotContain("hidden_data", first);
            string html = WebHost.Post("CalendarInHiddenViewPage.test", WebHost.HiddenFields(first));
            Assert.Contains("First view", html);
            Assert.Equal("", WebHost.Log(html));
        }
    }
}
