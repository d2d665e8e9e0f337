#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI.Design;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using C1.Web.iPhone.Design;
using System.Security.Permissions;

#endregion

namespace C1.Web.iPhone.C1Calendar
{
    [ParseChildren(true),
     Localizable(true),
     PersistChildren(false),
     ControlValueProperty("DisplayDate"),
     DefaultProperty("DisplayDate"),
     LicenseProvider(typeof (C1LicenseProvider)),
     ToolboxData("<{0}:C1Calendar runat=server></{0}:C1Calendar>"),
     ToolboxBitmap(typeof (C1Calendar), "C1Calendar.png"),
     Designer(typeof (C1CalendarDesigner))]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal), AspNetHostingPermission(SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class C1Calendar : C1.Web.iPhone.C1ThemeableControl, INamingContainer, IPostBackEventHandler, IPostBackDataHandler
    {
        #region ** fields

        private C1.Web.iPhone.C1Calendar.C1DateCollection _selectedDates = null;
        private C1.Web.iPhone.C1Calendar.C1DateCollection _disabledDates = null;
        private C1.Web.iPhone.C1Calendar.C1CalendarDayCollection _customDays = null;
        private C1.Web.iPhone.C1Calendar.C1CalendarDayTemplateCollection _dayTemplates = null;
        private EmbeddedCssUpdater embeddedUpdater = EmbeddedCss.DayColumnsCss;

        #endregion

        #region Utility Methods

        /// <summary>
        /// Calculates css class for the specific state of calendar day.
        /// </summary>
        /// <param name="flags"> State flags of calendar day</param>
        /// <param name="date"> The date which is represented by day</param>
        /// <returns> Calculated css class</returns>
        internal string GetDayCss(DayStateFlags flags, DateTime date)
        {
            string currentClass = "Day";
            if ((flags & DayStateFlags.WeekEnd) != 0)
            {
                currentClass += " WeekEndDay";
            }
            if ((flags & DayStateFlags.OtherMonth) != 0)
            {
                currentClass += " OtherMonthDay";
            }
            if ((flags & DayStateFlags.OutOfRange) != 0)
            {
                currentClass += " OutOfRangeDay";
            }
            if ((flags & DayStateFlags.Gap) != 0)
            {
                currentClass += " Gap";
                return currentClass;
            }
            if ((flags & DayStateFlags.Disabled) != 0)
            {
                currentClass += " DisabledDay";
            }
            if ((flags & DayStateFlags.Today) != 0)
            {
                currentClass += " Today";
            }
            if ((flags & DayStateFlags.Selected) != 0)
            {
                currentClass += " SelectedDay";
            }
            if ((flags & DayStateFlags.Custom) != 0)
            {
                currentClass += " CustomDay";
                // The custom day is looked up by date only when the Custom flag is set. A null
                // result or an empty ClassName adds nothing beyond "CustomDay".
                C1CalendarDay customDay = GetCustomDay(date);
                if (customDay != null && !String.IsNullOrEmpty(customDay.ClassName))
                {
                    currentClass += " " + customDay.ClassName;
                }
            }
            return currentClass;
        }
        /// <summary>
        /// Defines if the day can has a state.
        /// </summary>
        /// <param name="flags"> Calendar day state</param>
        /// <returns> If day can has a state returns true;
        /// otherwise, returns false.</returns>
        internal bool CanHaveDayState(DayStateFlags flags)
        {
            if ((flags & DayStateFlags.OtherMonth) != 0)
            {
                return false;
            }
            else if ((flags & DayStateFlags.OutOfRange) != 0)
            {
                return false;
            }
            else if ((flags & DayStateFlags.Disabled) != 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the instance of C1CalendarDay according to the specified date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public C1CalendarDay GetCustomDay(DateTime date)
        {
            return CustomDays[date];
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Construct a new instance of C1Calendar.
        /// </summary>
        [Description("Construct a new instance of C1Calendar.")]
        public C1Calendar()
            : base(HtmlTextWriterTag.Div)
        {
            // The license is checked before anything else is set up, so an unlicensed use fails at
            // construction.
            VerifyLicense();
            // This helper serializes the members marked with Json into the hidden field and reads
            // them back from the postback. Both the render path and LoadPostData depend on it, so
            // it must exist from construction on.
            _jsonSerializableHelper = new C1.Web.iPhone.JsonSerializableHelper(this, this);
        }
        #endregion

        #region ** services

        private JsonSerializableHelper _jsonSerializableHelper;

        #endregion

        #region ** properties overriding
        /// <summary>
        /// UniqueID is overridden only to add the Json attribute, so the client script receives the
        /// postback name.
        /// </summary>
        [Json(true, true, "")]
        public override string UniqueID
        {
            get
            {
                return base.UniqueID;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the calendar is enabled. 
        /// </summary>
        /// <remarks>
        /// <para>Use this property to control whether a calendar is enabled or disabled to
        /// user interaction</para>
        /// </remarks>
        [DefaultValue(true),
        Themeable(false),
        Bindable(true),
        Json(true, true, true)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        
        #endregion ** properties

        #region ** properties

        /// <summary>
        /// Gets or sets whether to render days from other months or not.
        /// </summary>
        ///	<value>
        ///	<para>This attribute determines whether to display days that belong to other month in a month view.</para>
        /// </value>
        [DefaultValue(true)]
        [Description("Determines whether to display days that belong to other month in a month view.")]
        [NotifyParentProperty(true)]
        [Json(true, true, true)]
        [Category("Appearance")]
        public bool ShowOtherMonthDays
        {
            get
            {
                object showOtherMonths = ViewState["ShowOtherMonthDays"];
                if (showOtherMonths == null)
                    return true;
                return (bool)showOtherMonths;
            }
            set
            {
                ViewState["ShowOtherMonthDays"] = value;
            }
        }

        /// <summary>
        /// Gets or sets number of month columns.
        /// </summary>
        /// <value>
        /// This attribute determines the number of columns in a month view.
        /// It is the number of days in a row.
        /// </value>
        [Description("Gets or sets the number of columns in month view.")]
        [NotifyParentProperty(true)]
        [Category("Layout")]
        [Json(true, true, 7)]
        [DefaultValue(7)]
        public int DayColumns
        {
            get
            {
                object dayColumns = ViewState["DayColumns"];
                if (dayColumns == null)
                    return 7;
                return (int)dayColumns;

            }
            set
            {
                // Zero or a negative value is rejected, so a later division or row count by
                // DayColumns never sees zero.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                ViewState["DayColumns"] = value;
            }
        }
        

        /// <summary>
        /// Gets or sets a value that determines whether post back to server automatically when a user selects a date.
        /// </summary>
        ///	<value>
        ///	This attribute is used for determining whether post back to server automatically when a user selects a date.
        /// If the attribute is set to true, post back to server automatically.
        /// </value>
        [Description("Gets or sets a value that determines whether post back to server automatically when user selects a date.")]
        [Json(true, true, false)]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AutoPostBackOnSelect
        {
            get
            {
                object autoPostBack = ViewState["AutoPostBackOnSelect"];
                if (autoPostBack == null)
                    return false;
                return (bool)autoPostBack;
            }
            set
            {
                ViewState["AutoPostBackOnSelect"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether post back to server automatically when a user navigates to other months.
        /// </summary>
        ///	<value>
        ///	This attribute is used for determining whether post back to server automatically when a user navigates to other months.
        /// If the attribute is set to true, post back to server automatically.
        /// </value>
        [Description("Gets or sets a value that determines whether post back to server automatically when user navigates between months.")]
        [Json(true, true, false)]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AutoPostBackOnNavigate
        {
            get
            {
                object autoPostBack = ViewState["AutoPostBackOnNavigate"];
                if (autoPostBack == null)
                    return false;
                return (bool)autoPostBack;
            }
            set
            {
                ViewState["AutoPostBackOnNavigate"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the culture-related information for calendar control.
        /// </summary>
        [Description("Gets or sets the culture information for the calendar control rendering.")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(CultureInfoConverter))]
        [Category("Localization")]
        [DefaultValue(typeof(CultureInfo), "en-US")]
        public CultureInfo CultureInfo
        {
            get
            {
                // Null is a valid stored value and means "use the thread culture"; see
                // UsedCultureInfo.
                object value = ViewState["CultureInfo"];
                return (CultureInfo)value;
            }
            set
            {
                // Neutral cultures are rejected, because their date formats are not complete
                // enough to render names and patterns. Null is allowed and clears the setting.
                if (value != null && value.IsNeutralCulture)
                {
                    throw new ArgumentException("Neutral Culture is not supported for CultureInfo property.");
                }
                ViewState["CultureInfo"] = value;
            }
        }

        /// <summary>
        /// Gets the CultureInfo used to render Calendar control.
        /// </summary>
        [Description("Gets the culture info object that is used to render C1Calendar. This property depends on CultureInfo property, but when CultureInfo is null this property returns culture info that represents the culture used by the current thread.")]
        public CultureInfo UsedCultureInfo
        {
            get
            {
                
                // The culture is read from the thread on each access, so with no culture set the
                // output follows the current request's culture.
                if (CultureInfo == null)
                    
                    return CultureInfo.CurrentCulture;
                
                return CultureInfo;
            }
        }

        /// <summary>
        /// Gets or sets The method of representation days in calendar cells.
        /// </summary>
        ///	<value>
        /// This attribute is used for determining the formatting of calendar days.
        /// If the attribute is set to the MonthDayFormat.JustDay, displays number of day.
        /// if the attribute is set to the MonthDayFormat.DayPaddingZero, displays number of day with a leading zero.
        /// if the attribute is set to the MonthDayFormat.ShortDayPattern, displays shortest day pattern that is defined in current CultureInfo.
        /// </value>
        [Description("Gets or sets the display format for calendar days.")]
        [Json(true, true, MonthDayFormat.NoPadding)]
        [DefaultValue(MonthDayFormat.NoPadding)]
        [Category("Localization")]
        [NotifyParentProperty(true)]
        public MonthDayFormat MonthDayFormat
        {
            get
            {
                object monthDayFormat = ViewState["MonthDayFormat"];
                if (monthDayFormat == null)
                    return MonthDayFormat.NoPadding;
                return (MonthDayFormat)monthDayFormat;
            }
            set
            {
                ViewState["MonthDayFormat"] = value;
            }
        }

        /// <summary>
        /// Gets or sets if calendar title displayed
        /// </summary>
        [Json(true, true, true)]
        [Description("Determines whether to display the calendar title.")]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        [Category("Title")]
        public bool ShowCalendarTitle
        {
            get
            {
                object showHeader = ViewState["ShowCalendarTitle"];
                if (showHeader == null)
                    return true;
                return (bool)showHeader;
            }
            set
            {
                ViewState["ShowCalendarTitle"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the main calendar title.
        /// </summary>
        ///<a name="Series_TitleFormat"></a>
        ///<value>
        /// This attribute is used for determining a string that displays on calendar title.
        /// <br/>
        /// <h3>String formatting</h3>
        ///See also <see href="http://msdn.microsoft.com/en-us/library/txafckwd.aspx">"Custom date and time format strings"</see>
        /// <br/>
        /// <h3>Others:</h3>
        /// 0 - current month,<br/>
        /// 1 - first month,<br/>
        /// 2 - last month,<br/>
        /// 3 - number of months<br/>
        /// <br/>
        ///</value>        
        [Json(true, true, "{0:MMMM yyyy}")]
        [Description("Determines the string that displays on calendar title.")]
        [NotifyParentProperty(true)]
        [Category("Title")]
        [TypeConverter("C1.Web.iPhone.Design.CalendarTitleConverter")]
        [DefaultValue("{0:MMMM yyyy}")]
        public string CalendarTitle
        {
            get
            {
                object title = ViewState["CalendarTitle"];
                if (title == null)
                    return "{0:MMMM yyyy}";
                return (string)title;
            }
            set
            {
                ViewState["CalendarTitle"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the title of month view.
        /// </summary>
        ///<a name="Series_TitleFormat"></a>
        ///<value>
        /// <a name="CalendarTitleType1"></a>
        ///	<para>This attribute is used for determining a string that displays on month view title.</para>
        /// <h3>String formatting:</h3>
        ///See also <see href="http://msdn.microsoft.com/en-us/library/txafckwd.aspx">Custom date and time format strings</see>
        /// <h3>Others:</h3>
        /// 0 - current month,<br/>
        /// 1 - first month,<br/>
        /// 2 - last month,<br/>
        /// 3 - number of months<br/>
        /// <br/>
        ///</value>        
        [Json(true, true, "{0:MMMM yyyy}")]
        [Description("Determines the string that displays on month view title.")]
        [NotifyParentProperty(true)]
        [Category("Title")]
        [TypeConverter("C1.Web.iPhone.Design.MonthViewTitleConverter")]
        [DefaultValue("{0:MMMM yyyy}")]
        public string MonthViewTitle
        {
            get
            {
                object title = ViewState["MonthViewTitle"];
                if (title == null)
                    return "{0:MMMM yyyy}";
                return (string)title;
            }
            set
            {
                ViewState["MonthViewTitle"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether to display month navigator.
        /// </summary>
        ///	<value>
        ///	When true, month navigator is displayed.
        ///	Month navigator contains two next and previous buttons.
        /// Clicking buttons you can see different months.
        /// </value>
        [Description("Gets or sets a value that determines whether to display month navigator.")]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        [Json(true, true, true)]
        [Category("Month Navigation")]
        public bool ShowMonthNavigator
        {
            get
            {
                object navigationVisible = ViewState["ShowMonthNavigator"];
                if (navigationVisible == null)
                    return true;
                return (bool)navigationVisible;
            }
            set
            {
                // The value is written only when it changes. An explicit true that matches the
                // default is therefore never stored in view state.
                if (ShowMonthNavigator != value)
                {
                    ViewState["ShowMonthNavigator"] = value;
                    OnPropertyChanged("ShowMonthNavigator");
                }
            }
        }


        /// <summary>
        /// Gets or sets the number of months to swap after clicking navigation button.
        /// </summary>
        ///	<value>
        /// This attribute sets how many months must be changed after clicking
        /// on the month navigation buttons.
        ///	All month views are switched as one step. The number of steps
        ///	is specified in this attribute.
        ///	Value must be equal to or greater than 1.
        /// </value>
        [Description("Gets or sets the number of months to swap after clicking the navigation button.")]
        [DefaultValue(1)]
        [NotifyParentProperty(true)]
        [Category("Month Navigation")]
        [Json(true, true, 1)]
        public int NavigationStep
        {
            get
            {
                object navigationStep = ViewState["NavigationStep"];
                if (navigationStep == null)
                    return 1;
                return (int)navigationStep;
            }
            set
            {
                // The range check runs only when the value differs, so assigning the current value
                // never throws.
                if (NavigationStep != value)
                {
                    if (value < 1)
                    {
                        throw new ArgumentOutOfRangeException("NavigationStep value should be greater or equal to 1.");
                    }
                    ViewState["NavigationStep"] = value;
                    OnPropertyChanged("NavigationStep");
                }
            }
        }

        /// <summary>
        /// Gets the first day of week.
        /// </summary>
        [DefaultValue(DayOfWeek.Sunday),
        Json(true),
        Description("Gets the first day of week. Value of this property depends on selected CultureInfo."),
        NotifyParentProperty(true),
        Category("Dates"),
        ]
        public DayOfWeek FirstDayOfWeek
        {
            get
            {
                // This is read-only and derived from the culture. Setting a different first day
                // means changing CultureInfo.
                return this.UsedCultureInfo.DateTimeFormat.FirstDayOfWeek;
            }
        }

        /// <summary>
        /// Gets or sets the collection of the dates that blocked for selection.
        /// </summary>
        [DefaultValue(null),
        PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets or sets the disable dates collection."),
        Json(true, true, null),
        Category("Dates"),
        ]
        public C1DateCollection DisabledDates
        {
            get
            {
                if (_disabledDates == null)
                {
                    _disabledDates = new C1DateCollection();
                }
                return _disabledDates;
            }
        }
        
        /// <summary>
        /// Gets or sets the maximum date the user is allowed to select.
        /// </summary>
        [Json(true, true, null),
        DefaultValue(typeof(DateTime), "12/31/2099"),
        Description("Gets or sets the maximal date for selection."),
        Category("Dates"),
        ]
        public DateTime MaxDate
        {
            get
            {   
                object maxdate = ViewState["MaxDate"];
                if (maxdate == null)
                {
                    // The default is written into view state on first read, so it is then
                    // persisted and serialized like an explicit value.
                    maxdate = new DateTime(2099, 12, 31);
                    ViewState["MaxDate"] = maxdate;
                }

                return (DateTime)maxdate;
            }
            set
            {
                if (MaxDate != value)
                {
                    ViewState["MaxDate"] = value;
                    OnPropertyChanged("MaxDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the minimum date the user is allowed to select.
        /// </summary>
        [Json(true, true, null),
        DefaultValue(typeof(DateTime), "1/1/1900"),
        Description("Gets or sets the minimal date for selection."),
        Category("Dates"),
        ]
        public DateTime MinDate
        {
            get
            {
                object mindate = ViewState["MinDate"];
                if (mindate == null)
                {
                    // The default is stored on first read, the same way as MaxDate. Nothing here
                    // checks that MinDate is not after MaxDate.
                    mindate = new DateTime(1900, 1, 1);
                    ViewState["MinDate"] = mindate;
                }

                return (DateTime)mindate;
            }
            set
            {
                if (MinDate != value)
                {
                    ViewState["MinDate"] = value;
                    OnPropertyChanged("MinDate");
                }
            }
        }
        /// <summary>
        /// Gets or sets collection of custom days.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty),
        Json(true, true, null),
        Description("Gets the collection of custom days."),
        Category("Templates"),
        ]
        public C1CalendarDayCollection CustomDays
        {
            get
            {
                if (_customDays == null)
                {
                    _customDays = new C1CalendarDayCollection(this);
                }
                return _customDays;
            }
        }
                
        /// <summary>
        /// Gets or sets the container that contains controls for
        /// constructing a template in the month view to handle
        /// the custom layout of the dates displayed.
        /// </summary>
        [DefaultValue(null),
        NotifyParentProperty(true),
        PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets the template controls for custom days."),
        Category("Templates"),
        ]
        public C1CalendarDayTemplateCollection DayTemplates
        {
            get
            {
                if (_dayTemplates == null)
                {
                    _dayTemplates = new C1CalendarDayTemplateCollection();
                }
                return _dayTemplates;
            }
        }
        /// <summary>
        /// Gets or sets the display date for the current display month.
        /// </summary>
        [Description("Gets or sets the date for the current display month."),
        Bindable(true, BindingDirection.TwoWay),
        Json(true),
        Category("Month View")]
        public DateTime DisplayDate
        {
            get
            {
                object visibleDate = ViewState["DisplayDate"];
                if (visibleDate != null)
                    return (DateTime)visibleDate;
                else
                {
                    // With nothing stored, today is returned but not saved, so the value moves
                    // with the server clock across requests until it is set.
                    DateTime today = DateTime.Today;
                    return new DateTime(today.Year, today.Month, today.Day);
                }
            }
            set
            {
                if (DisplayDate != value)
                {
                    ViewState["DisplayDate"] = value;
                    OnPropertyChanged("DisplayDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether to display week days.
        /// </summary>
        ///	<value>
        ///	When true, week days are displayed.
        /// </value>
        [Json(true, true, true)]
        [Description("Determines whether to display week days.")]
        [DefaultValue(true)]
        [Category("Month View")]
        public bool ShowWeekDays
        {
            get
            {
                object _showWeekDays = ViewState["ShowWeekDays"];
                if (_showWeekDays == null)
                    return true;
                return (bool)_showWeekDays;
            }
            set
            {
                if (ShowWeekDays != value)
                {
                    ViewState["ShowWeekDays"] = value;
                    OnPropertyChanged("ShowWeekDays");
                }
            }
        }
        /// <summary>
        /// Gets or sets single selected date.
        /// </summary>
        [DefaultValue(typeof(DateTime), "1900/1/1"),
        Description("Gets or sets the latest selected date."),
        Category("Selection"),
        Bindable(true, BindingDirection.TwoWay),

        ]
        public DateTime SelectedDate
        {
            get
            {
                // 1 January 1900 stands for "no selection". The first item in the collection is
                // returned, not the most recently added one.
                if (SelectedDates.Count == 0)
                {
                    return new DateTime(1900, 1, 1);
                }
                return SelectedDates[0].Date;
            }
            set
            {
                // Assigning 1 January 1900 only clears the selection. Any other value replaces
                // every selected date with that single date.
                if (SelectedDate != value)
                {
                    SelectedDates.Clear();
                    if (value != new DateTime(1900, 1, 1))
                    {
                        SelectedDates.Add(value);
                    }
                    OnPropertyChanged("SelectedDate");
                }
            }
        }
        /// <summary>
        /// Gets or sets the collection of the selected dates.
        /// </summary>
        [DefaultValue(null),
        PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets or sets the selected dates collection."),
        Json(true, true, null),
        Category("Selection"),
        ]
        public C1DateCollection SelectedDates
        {
            get
            {
                if (_selectedDates == null)
                {
                    _selectedDates = new C1DateCollection();
                }
                return _selectedDates;
            }
        }

        /// <summary>
        /// Returns a collection of strings that represents a full day's name.
        /// </summary>
        [ Json(true), Browsable(false), EditorBrowsable(EditorBrowsableState.Never) ]
        public ArrayList DayNames
        {
            get
            {
                ArrayList days = new ArrayList();
                DateTimeFormatInfo calInfo = UsedCultureInfo.DateTimeFormat;
                // The loop runs from Sunday (0) to Saturday (6) in DayOfWeek order, whatever
                // FirstDayOfWeek is. The client must rotate the names itself.
                for (int i = 0; i < 7; i++)
                {
                    DayOfWeek day = (DayOfWeek)i;
                    days.Add(String.Format("{0}", calInfo.GetDayName(day)));
                }
                return days;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Json(true)]
        public string[] AbbreviatedDayNames
        {
            get
            {
                return UsedCultureInfo.DateTimeFormat.AbbreviatedDayNames;
            }
        }

        /// <summary>
        /// Returns a collection of strings that represent a full month's name.
        /// </summary>
        [Json(true, true, null), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public ArrayList MonthNames
        {
            get
            {
                ArrayList months = new ArrayList();
                DateTimeFormatInfo calInfo = UsedCultureInfo.DateTimeFormat;
                for (int i = 0; i < 12; i++)
                {
                    // GetMonthName is 1-based, so index i holds month i+1. This yields 12 names; a
                    // 13th month in some calendars is left out.
                    months.Add(String.Format("{0}", calInfo.GetMonthName(i + 1)));
                }

                return months;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Json(true, true, null)]
        public DateTime LastSelDate
        {
            get
            {
                object lastDate = ViewState["LastSelDate"];
                // With nothing stored, 1 January 1900 is returned, the same value SelectedDate
                // uses for "no date". This default is not saved.
                if (lastDate == null)
                {
                    lastDate = new DateTime(1900, 1, 1);
                }
                return (DateTime)lastDate;
            }
            set
            {
                ViewState["LastSelDate"] = value;
            }
        }

        #endregion ** properties

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        #region ** events
        /// <summary>
        /// Fires when the SelectedDates property is changed by mouse clicking. 
        /// </summary>
        [Description("Fires when the SelectedDates property is changed by mouse clicking.")]
        public event EventHandler SelectedDatesChanged;

        /// <summary>
        /// This is called when the SelectedDates property is changed by mouse clicking.
        /// </summary>
        public void OnSelectedDatesChanged(EventArgs e)
        {
            if (SelectedDatesChanged != null)
                SelectedDatesChanged(this, e);
        }
        /// <summary>
        /// Fires when the DisplayDate property is changed by navigating. 
        /// </summary>
        [Description("Fires when the DisplayDate property is changed by navigating.")]
        public event EventHandler DisplayDateChanged;
        /// <summary>
        /// This is called when the DisplayDate property is changed by navigating.
        /// </summary>
        public void OnDisplayDateChanged(EventArgs e)
        {
            if (DisplayDateChanged != null)
                DisplayDateChanged(this, e);
        }
        #endregion


        /// <summary>
        /// Gets or sets the handler name for the client SelectedDatesChanged event.
        /// </summary>
        [Category("Client Events")]
        [Bindable(false)]
        [DefaultValue("")]
        [Layout(LayoutType.Behavior)]
        [Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))]
        [Description("Gets or sets the handler name for the client SelectedDatesChanged event.")]
        [Json(true, true, "")]
        [ClientSideHandlerArgs("calendar, selectionEventArgs")]
        public string OnClientSelectedDatesChanged
        {
            get
            {
                if (this.ViewState["OnClientSelectedDatesChanged"] == null)
                    return "";
                return (string)this.ViewState["OnClientSelectedDatesChanged"];
            }
            set
            {
                if (OnClientSelectedDatesChanged != value)
                {
                    // An empty string is stored as null, which removes the entry from view state.
                    // The getter maps the null back to "".
                    this.ViewState["OnClientSelectedDatesChanged"] = (value == String.Empty ? null : value);
                    OnPropertyChanged("OnClientSelectedDatesChanged");
                }
            }
        }

        /// <summary>
        /// Gets or sets the client-side script method to be called when a selection is made.
        /// </summary>
        [Description("Gets or sets the method to be called when selection is made."),
        Json(true, true, ""),
        NotifyParentProperty(true),
        DefaultValue(""),
        Category("Client Events"),
        Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor)),
        ClientSideHandlerArgs("calendar, selectionEventArgs"),
        ]
        public string OnClientSelectionChanged
        {
            get
            {
                object onClientSelectionChanged = ViewState["OnClientSelectionChanged"];
                if (onClientSelectionChanged == null)
                    return "";
                return (string)onClientSelectionChanged;
            }
            set
            {
                if (OnClientSelectionChanged != value)
                {
                    ViewState["OnClientSelectionChanged"] = value;
                    OnPropertyChanged("OnClientSelectionChanged");
                }
            }
        }

        /// <summary>
        /// Gets the visual styles embedded for the calendar.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override string[] EmbeddedVisualStyles
        {
            get
            {
                // Only one embedded style is offered, so any other VisualStyle name has no
                // embedded CSS here.
                string[] styles = new string[1];
                styles[0] = "IPhone";
                return styles;
            }
        }

        #region ** Script Control
        /// <summary>
        /// Gets a collection of ScriptControlDescriptor objects that represent the properties and events of the client component.
        /// </summary>
        /// <returns>
        /// An IEnumerable collection of ScriptDescriptor objects.
        /// </returns>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> result = base.GetScriptDescriptors();
            ScriptControlDescriptor scriptControlDescriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1Calendar.C1Calendar", ClientID);
            result.Add(scriptControlDescriptor);

            return result;
        }
        #endregion

        #region ** Script Resources

        /// <summary>
        /// Gets a collection of ScriptReference objects that defines script resources that the control requires.
        /// </summary>
        /// <returns>
        /// An IEnumerable collection of ScriptReference objects.
        /// </returns>
        protected override List<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> result = base.GetScriptReferences();
            result.AddRange(GetControlScriptReferences());
            return result;
        }

        /// <summary>
        /// Returns list of script references proper for designer host
        /// </summary>
        /// <returns></returns>
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> scripts = new List<ScriptReference>();
            scripts.AddRange(C1.Web.iPhone.FrameworkStringConstants.GetScriptReferences());
            // NotifyScriptLoaded is set so that the ScriptManager is told when this embedded
            // resource has finished loading.
            ScriptReference calendarReference = new ScriptReference("C1.Web.iPhone.C1Calendar.Resources.C1CalendarClient.js", "C1.Web.iPhone.3");
            calendarReference.NotifyScriptLoaded = true;
            scripts.Add(calendarReference);

            return scripts;
        }
        #endregion

        #region ** Implementation of IPostBackEventHandler

        /// <summary>
        /// The argument is the postback argument sent by the client script. Any value other than
        /// "Select" or "Navigate" is ignored, so an ordinary postback raises no server event.
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            switch (eventArgument)
            {
                case "Select":
                    this.OnSelectedDatesChanged(EventArgs.Empty);
                    break;
                case "Navigate":
                    this.OnDisplayDateChanged(EventArgs.Empty);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region ** loadPostData from JSON manually

        /// <summary>
        /// Only keys present in the posted data are applied; a missing key leaves the current value
        /// unchanged. A present "SelectedDates" list replaces the whole collection, so an empty
        /// list clears the selection. Each item must be a Hashtable with a DateTime under "Date",
        /// otherwise the cast throws.
        /// </summary>
        internal void LoadPostDataFromJSON(System.Collections.Hashtable data)
        {
            object selectedDates = data["SelectedDates"];
            if (selectedDates != null)
            {
                ArrayList selectedDatesList = selectedDates as ArrayList;
                if (selectedDatesList != null)
                {
                    this.SelectedDates.Clear();
                    for (int i = 0; i < selectedDatesList.Count; i++)
                    {
                        Hashtable item = (Hashtable)selectedDatesList[i];
                        this.SelectedDates.Add((DateTime)item["Date"]);
                    }
                }
            }
            // The DisplayDate setter raises a property change only when the posted value differs
            // from the current one.
            selectedDates = data["DisplayDate"];
            if (selectedDates != null)
            {
                this.DisplayDate = (DateTime)selectedDates;
            }
            selectedDates = data["LastSelDate"];
            if (selectedDates != null)
            {
                this.LastSelDate = (DateTime)selectedDates;
            }
        }
        #endregion

        #region ** implementation of IPostBackDataHandler

        /// <summary>
        /// Selected dates, display date and last selected date are all restored from the JSON field
        /// written by RenderJsonDataField. This always returns false, so RaisePostDataChangedEvent
        /// is never triggered from here. Change events come only through RaisePostBackEvent.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            bool changed = false;
            System.Collections.Hashtable json = _jsonSerializableHelper.GetJsonData(postCollection);
            LoadPostDataFromJSON(json);
            return changed;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            Console.WriteLine("RaisePostDataChangedEvent");
        }

        #endregion

        protected override void OnPreRender(EventArgs e)
        {
            // The CSS is updated before base.OnPreRender, so the styles are in place before the
            // script and style registration that follows.
            EmbeddedCss.UpdateCss(embeddedUpdater, this.Page, this);
            base.OnPreRender(e);

            if (!IsDesignMode)
            {
                Common.CurrentPageVerification(this, this.Page);
                ThemeHelper.RegisterRunTimeVisualStyle();
                CurrentScriptManager.RegisterScriptControl<C1Calendar>(this);

                // Both registrations are needed every time. Without RegisterRequiresPostBack,
                // LoadPostData would not run when the browser sends no field named after this
                // control. Without RegisterRequiresRaiseEvent, RaisePostBackEvent would not
                // receive the "Select" or "Navigate" argument.
                if (this.Page != null)
                {
                    // We should always raise RaisePostBackEvent on post.
                    this.Page.RegisterRequiresRaiseEvent(this);
                    this.Page.RegisterRequiresPostBack(this);
                }
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // EnsureID gives the element a stable id attribute, which the client component and
            // ScriptControlDescriptor rely on through ClientID.
            EnsureID();
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            C1.Web.iPhone.C1Calendar.C1CalendarRender renderer = new C1.Web.iPhone.C1Calendar.C1CalendarRender(this);
            renderer.renderContainer(writer);
            if (IsDesignMode)
            {
                ThemeHelper.RenderDesignTimeVisualStyle(writer);
            }
        }

        /// <summary>
        /// Rendering order matters: the embedded CSS goes out before the element, then the JSON
        /// state field, and only then the client script descriptors. The client component reads the
        /// state field, so it must be in the markup before the descriptors are registered.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (!this.DesignMode && !Visible) return;

            if (this.Page != null)
            {
                this.Page.VerifyRenderingInServerForm(this);
            }

            EmbeddedCss.RenderCss(writer, IsDesignMode);

            this.EnsureChildControls();
            // The user's CssClass is swapped for the computed control class only while the base
            // element renders, then restored. This keeps the computed class out of view state and
            // out of later reads of CssClass.
            string cssClass = this.CssClass;
            this.CssClass = GetControlCssClass();
            base.Render(writer);
            this.CssClass = cssClass;
            if (!IsDesignMode)
            {
                _jsonSerializableHelper.RenderJsonDataField(writer);
                // Script descriptors are not registered during a callback, because no full page
                // script is produced for that request.
                if (this.Page != null && !this.Page.IsCallback)
                {
                    CurrentScriptManager.RegisterScriptDescriptors(this);
                }
            }

        }

        /// <summary>
        /// This is a depth-first search that compares only the ID, not the naming-container path.
        /// The first match wins, so a duplicate ID deeper in an earlier branch hides a later one. A
        /// null collection means this control's own Controls.
        /// </summary>
        private Control FindControl(string id, ControlCollection controls)
        {
            if (controls == null)
                controls = this.Controls;
            foreach (Control control in controls)
            {
                if (control.ID == id) return control;
                if (control.Controls.Count > 0)
                {
                    Control c = FindControl(id, control.Controls);
                    if (c != null) return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Overridden. Recusively searches for the control with the specified id in the control collection.
        /// </summary>
        /// <param name="id">The identifier to look for.</param> 
        public override Control FindControl(string id)
        {
            // Child controls are created first, so the search can also find template controls
            // before rendering has built them.
            this.EnsureChildControls();
            return this.FindControl(id, this.Controls);
        }

        /// <summary>
        /// Gets the css class used to render the control.
        /// </summary>
        protected virtual string GetControlCssClass()
        {
            string result = "C1Calendar";
            // For example, VisualStyle "IPhone" gives "C1Calendar_IPhone". An empty style gives
            // just "C1Calendar".
            if (this.VisualStyle != "")
                result += "_" + this.VisualStyle;
            return result;
        }


        internal bool IsSingleDayView()
        {
            return true;
        }

        /// <summary>
        /// Returns the calendar title when caltitle is true;
        /// otherwise, returns the month view title.
        /// </summary>
        internal string GetVisibleTitle(bool caltitle, DateTime dt)
        {
            // Only one month is ever shown, so monthCount stays 1 and lastDate equals currentDate.
            // The format items are {0} the date passed in, {1} the display date, {2} the last
            // month and {3} the month count. For example, with "{0:MMMM yyyy}" and 15 March 2024
            // under en-US, the result is "March 2024".
            int monthCount;
            DateTime currentDate, lastDate;
            object[] parameters;

            string result = "";

            try
            {
                monthCount = 1;

                currentDate = DisplayDate;
                lastDate = currentDate.AddMonths(monthCount - 1);
                parameters = new object[] { dt, currentDate, lastDate, monthCount };

                // The format provider is the culture's DateTimeFormat, so month names in the title
                // follow UsedCultureInfo, not the thread culture.
                result = String.Format(UsedCultureInfo.DateTimeFormat,
                    caltitle ? this.CalendarTitle : this.MonthViewTitle, parameters);
            }
            catch (FormatException)
            {
                // Any format error in either title pattern is reported under one message, and the
                // original exception is not kept as the inner exception.
                throw new FormatException("TitleFormat is invalid.");
            }

            return result;
        }

        internal string RenderControl(String id)
        {
            Control control = this.FindControl(id);
            if (control == null)
                return String.Empty;

            return RenderControl(control);
        }

        /// <summary>
        /// Line breaks written by the HtmlTextWriter are removed before the markup is encoded, so
        /// the result is a single-line string.
        /// </summary>
        internal string RenderControl(Control control)
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);
            control.RenderControl(htmlWriter);
            string html = sb.ToString();
            html = html.Replace(htmlWriter.NewLine, "");
            return UTFSupport.EncodeString(html);
        }    

    }
}
