using System;
using System.Collections;
using System.Drawing.Design;
using System.Globalization;
using System.Web.UI.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace C1.Web.iPhone.C1Calendar
{
	/// <summary>
	/// Represents a day to what user is custom rendering.
	/// </summary>
	public class C1CalendarDay : IComparable
	{
		#region Properties

		/// <summary>
		/// Gets or sets a value indicating the date of C1CalendarDay.
		/// </summary>
		/// 
		[Description("The date this custom day represents."), DefaultValue(null), NotifyParentProperty(true), Json(true, true, null)]
        public DateTime Date
		{
			get
			{
				return _date;
			}
			set
			{
				_date = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the CSS class name of C1CalenderDay to represent some state.
		/// </summary>
		/// 
		[Description("The CSS class name of this calendar day."), DefaultValue(""), NotifyParentProperty(true), Json(true, true, "")]
		public string ClassName
		{
			get
			{
				return _className;
			}
			set
			{
				_className = value;
			}
		}

		/// <summary>
		/// Gets/sets template (templateID of the child user control) for rendering the day.
		/// </summary>
		[Description("ID of template added in DayTemplates collection."), DefaultValue(""), NotifyParentProperty(true)]
		public string TemplateID
		{
			get
			{
				return _templateId;
			}
			set
			{
				_templateId = value;
			}
		}

		/// <summary>
		/// Returns an html snippet by evaluating user template.
		/// </summary>
		// Not intended for general use.
		[Json(true, true, ""), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public string Template
		{
			get
			{
				// Without a template ID there is nothing to look up, so the day renders no
				// template markup.
				if (string.IsNullOrEmpty(TemplateID))
					return string.Empty;

				// A day not yet added to a collection has no owning calendar, and no calendar
				// means no DayTemplates to search.
				if (Calendar == null)
					return string.Empty;

				// The template indexer throws ArgumentException for an unknown ID rather than
				// returning null, so the ID is resolved to an index first.
				int tempIndex = Calendar.DayTemplates.getIndex( TemplateID );
				C1CalendarDayTemplate temp = tempIndex < 0 ? null : Calendar.DayTemplates[tempIndex];
				// A template declared without inner Content yields an empty snippet instead of a
				// null reference.
				if (temp == null || temp.Content == null)
					return string.Empty;

				// Get template and set it's contents.
				C1CalendarTemplateContainer con = new C1CalendarTemplateContainer();
				// Load template.
				temp.Content.InstantiateIn(con);
				// Set ID for the template.
				con.ID = TemplateID;
				// Bind Template content.
				con.DataBind();

				// render template content and finally return.
				return Calendar.RenderControl(con);
			}
		}

		/// <summary>
		/// Resolves through the owning collection, which is set only when the day is inserted into
		/// a C1CalendarDayCollection.
		/// </summary>
		internal C1Calendar Calendar
		{
			get
			{
				if (_owner == null)
					return null;
				else
					return _owner._calendar;
			}
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Constructor creates an instance of C1CalendarDay Class.
		/// </summary>
		public C1CalendarDay()
		{
			// Unlike the other constructor this keeps the current time of day, so a default day
			// compares unequal to a midnight DateTime of the same date.
			_date = DateTime.Now;
		}

		/// <summary>
		/// Constructor creates an instance of C1CalendarDay class.
		/// </summary>
		/// <param name="date">Date.</param>
		/// <param name="css">CSS class name to be applied.</param>
		public C1CalendarDay( DateTime date, string css )
			:this( date, css, null )
		{
		}

		/// <summary>
		/// Constructor creates an instance of C1CalendarDay class.
		/// </summary>
		/// <param name="date">Date.</param>
		/// <param name="css">CSS class name to be applied.</param>
		/// <param name="templateID">Template id.</param>
		public C1CalendarDay( DateTime date, string css, string templateID )
		{
			// Time of day is dropped so lookups by a midnight DateTime match, e.g. 3 May 14:30 is
			// stored as 3 May 00:00.
			_date = date.Date;
			_className = css;
			_templateId = templateID;
		}
		#endregion Constructors

		#region Fields

		internal C1CalendarDayCollection _owner;
		string _className = string.Empty;
		string _templateId = string.Empty;
		DateTime _date;

		#endregion Fields

		#region IComparable Members

		int IComparable.CompareTo( object obj )
		{
			C1CalendarDay day = ( obj as C1CalendarDay );
			// A null or non-C1CalendarDay object sorts after this one.
			if ( day == null )
				return -1;
			return this.Date.CompareTo( day.Date );
		}

		#endregion
	} 

	/// <summary>
	/// Represents collection to custom days of C1Calendar. Class canbe used as strongly typed C1CalendarDay collection.
	/// </summary>
	public class C1CalendarDayCollection : CollectionBase
	{
		/// <summary>
		/// Read by each member day to reach the calendar and its templates.
		/// </summary>
		internal C1Calendar _calendar;
		/// <summary>
		/// Constructor creates an instance of this class.
		/// </summary>
		/// <param name="calendar">C1Calendar control.</param>        
		public C1CalendarDayCollection( C1Calendar calendar )
		{
			_calendar = calendar;
		}

		/// <summary>
		/// Occurs after the custom day is inserted.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="value">value to be inserted.</param>
		protected override void OnInsertComplete( int index, object value )
		{
			// Only C1CalendarDay items get the back reference; values set through the indexer skip
			// this hook and get their owner in the indexer setter.
			C1CalendarDay day = value as C1CalendarDay;
			if ( day != null )
			{
				// Gives the day its route back to the calendar for template rendering.
				day._owner = this;
			}
		}

		/// <summary>
		/// This method adds C1CalenderDay to C1CalendarDayCollection.
		/// </summary>
		/// <param name="day">C1CalenderDay.</param>
		/// <returns>Index of the day added in the collection.</returns>
		public virtual int Add( C1CalendarDay day )
		{
			return List.Add( day );
		}

		/// <summary>
		/// This method adds array of C1CalenderDay objects to C1CalendarDayCollection.
		/// </summary>
		/// <param name="days">Array of C1CalendarDay objects.</param>
		public virtual void AddRange( C1CalendarDay[] days )
		{
			if ( days == null )
			{
				throw new ArgumentNullException();
			}
			else if ( days.Length != 0 )
			{
				for ( int i = 0; i < days.Length; i++ )
					List.Add( days[i] );
			}
		}

		/// <summary>
		/// Clears the C1CalendarDayCollection.
		/// </summary>
		public void Clear()
		{
			List.Clear();
		}

		/// <summary>
		/// Gets a value indicating whether the C1CalendarDayCollection contains a specific C1CalendarDay.       
		/// </summary>
		/// <param name="day">C1CalendarDay.</param>
		/// <returns>Availability of C1CalendarDay in the C1CalendarDayCollection.</returns>
		public virtual bool Contains( C1CalendarDay day )
		{
			return List.Contains( day );
		}

		/// <summary>
		/// Returns index of specific day in the collection.
		/// </summary>
		/// <returns >The index of the day.</returns>
		public virtual int IndexOf( object day )
		{
			if ( day is C1CalendarDay )
				return List.IndexOf( day as C1CalendarDay );
			else if ( day is string )
			{
				// The string is parsed with the current culture, and a text that does not parse
				// throws FormatException.
				DateTime dayAsTime = DateTime.Parse( (string)day );
				for ( int i = 0; i < List.Count; i++ )
				{
					// Equality is exact, so a stored date with a time part never matches a parsed
					// date-only string.
					if ( ( (C1CalendarDay)List[i] ).Date == dayAsTime )
						return i;
				}
				return -1;
			}
			else if ( day is DateTime )
			{
				for ( int i = 0; i < List.Count; i++ )
				{
					if ( ( (C1CalendarDay)List[i] ).Date == (DateTime)day )
						return i;
				}
				return -1;
			}
			else if ( day is int )
				return (int)day;
			else
                throw new ArgumentException("Invalid parameter type.");
		}

		/// <summary>
		/// This method inserts a C1CalendarDay into the C1CalendarDayCollection at a specified index.
		/// </summary>
		/// <param name="index">Index PLease.</param>
		/// <param name="day">C1CalendarDay to be inserted.</param>
		public virtual void Insert( int index, C1CalendarDay day )
		{
			List.Insert( index, day );
		}

		/// <summary>
		/// This method removes a specific C1CalendarDay from the C1CalendarDayCollection.
		/// </summary>
		/// <param name="day">C1CalendarDay.</param>
		public virtual void Remove( C1CalendarDay day )
		{
			List.Remove( day );
		}

		public void RemoveAt( int index )
		{
			List.RemoveAt( index );
		}

		/// <summary>
		/// This method removes C1CalendarDay objects into the C1CalendarDayCollection at a specified range of index.
		/// </summary>
		/// <param name="index">index.</param>
		/// <param name="count">count.</param>
		public virtual void RemoveRange( int index, int count )
		{
			if ( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			else if ( index + count > List.Count )
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			else if ( count != 0 )
			{
				// Each removal shifts the later items down, so removing at the same index count
				// times deletes the whole range.
				for ( int i = 0; i < count; i++ )
					List.RemoveAt( index );
			}
		}

		/// <summary>
		/// This method reverses the C1CalendarDayCollection.
		/// </summary>
		public virtual void Reverse()
		{
			InnerList.Reverse();
		}

		/// <summary>
		/// This method sorts the collection.
		/// </summary>
		public virtual void Sort()
		{
			// With no comparer the days sort by date.
			InnerList.Sort();
		}

		/// <summary>
		/// This method sorts the collection.
		/// </summary>
		public virtual void Sort( IComparer comparer )
		{
			InnerList.Sort( comparer );
		}

		/// <summary>
		/// This method copies the elements of the CollectionBase to a new CollectionBase array
		/// </summary>
		public virtual C1CalendarDay[] ToArray()
		{
			C1CalendarDay[] dates = new C1CalendarDay[0];
			return (C1CalendarDay[])InnerList.ToArray( dates.GetType().GetElementType() );
		}

		/// <summary>
		/// Gets/sets the object in the collection at the specified index location.
		/// </summary>
		public virtual C1CalendarDay this[object obj]
		{
			get
			{
				// A null or empty key returns null rather than throwing.
				if ( obj == null )
					return null;

				if ( obj is string && (string)obj == string.Empty )
					return null;

				// Keys of an unsupported type make IndexOf throw ArgumentException.
				int index = IndexOf( obj );
				if ( index < 0 )
					return null;
				else
					return (C1CalendarDay)List[index];
			}
			set
			{
				// Setting through a key that matches no day is silently ignored; nothing is added.
				int index = IndexOf( obj );
				if ( index < 0 )
					return;
				else
				{
					List[index] = value;
					if ( value != null )
						value._owner = this;
				}
			}
		}
	}

	#region Support Custom Day Template

	/// <summary>
	/// Represents a template for rendering custom day.
	/// </summary>
	[ToolboxItem( false ), ParseChildren( true ), PersistChildren( false )]
	public class C1CalendarDayTemplate : Control
	{
		private ITemplate _content;

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public C1CalendarDayTemplate()
			: base()
		{
		}

		/// <summary>
		/// Gets/sets the template.
		/// </summary>
		[ Description("Template for custom calendar day."),
		 NotifyParentProperty( true ),
		 DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		 TemplateContainer( typeof( C1CalendarTemplateContainer ) ),
		 Browsable( false ),
		 PersistenceMode( PersistenceMode.InnerProperty )]
		public virtual ITemplate Content
		{
			get { return _content; }
			set { _content = value; }
		}
	}

	/// <summary>
	/// Collection class for C1CalendarDayTemplate.
	/// </summary>
	[ToolboxItem( false )]
	public class C1CalendarDayTemplateCollection : CollectionBase
	{
        /// <summary>
        /// Empty Constructor.
        /// </summary>
        public C1CalendarDayTemplateCollection() : base() { }

		/// <summary>
		/// Add CalendarDayTemplate in CalendarDayTemplateCollection.
		/// </summary>
		/// <param name="temp">CalendarDayTemplate.</param>
		public void Add( C1CalendarDayTemplate temp )
		{
			List.Add( temp );
		}

		/// <summary>
		/// Add Array of CalendarDayTemplate in CalendarDayTemplateCollection.
		/// </summary>
		/// <param name="temps">Array of CalendarDayTemplate..</param> 
		public void AddRange( C1CalendarDayTemplate[] temps )
		{
			foreach ( C1CalendarDayTemplate temp in temps )
				List.Add( temp );
		}

		/// <summary>
		/// Clears the CalendarDayTemplateCollection.
		/// </summary>
		public void Clear()
		{
			List.Clear();
		}

		/// <summary>
		/// Check wether CalendarDayTemplateCollection Contains specified Template.
		/// </summary>
		/// <param name="temp">Template.</param>
		/// <returns>CalendarDayTemplate is contained or not.</returns>
		public bool Contains( C1CalendarDayTemplate temp )
		{
			return List.IndexOf( temp ) >= 0;
		}

		internal int getIndex( object item )
		{
			// Get index from index pasted
			if ( item is int )
				return (int)item;

			// Get index from ID pasted.
			else if ( item is string )
			{
				for ( int i = 0; i < List.Count; i++ )
				{
					// IDs are compared with ordinal, case-sensitive equality and the first match
					// wins when IDs repeat.
					if ( ( (C1CalendarDayTemplate)List[i] ).ID == item.ToString() )
						return i;
				}
				return -1;
			}
			else
				throw new ArgumentException( "Only template ID can be as indexer." );
		}

		/// <summary>
		/// Removes CalendarDayTemplate from CalendarDayTemplateCollection.
		/// </summary>
		/// <param name="temp">CalendarDayTemplate.</param>
		public void Remove( C1CalendarDayTemplate temp )
		{
			List.Remove( temp );
		}

		public void RemoveAt( int index )
		{
			List.RemoveAt( index );
		}

		/// <summary>
		/// Gets value indicating the total number of elements in CalendarDayTemplateCollection.
		/// </summary>
		public int Count
		{
			get
			{
				return List.Count;
			}
		}

		/// <summary>
		/// Gets or sets the element at the specified index in CalendarDayTemplateCollection.
		/// </summary>
		public C1CalendarDayTemplate this[object obj]
		{
			get
			{
				int Temp = Count;
				// Lookup by ID or index; unlike the day collection, a missing key throws instead
				// of returning null.
				int index = getIndex( obj );

				if ( index < 0 )
					throw new ArgumentException( "Invalid Indexer." );

				return (C1CalendarDayTemplate)List[index];
			}
			set
			{
				int index = getIndex( obj );

				if ( index < 0 )
					throw new ArgumentException( "Invalid Indexer." );

				List[index] = value;
			}
		}
	}

	/// <summary>
	/// Placeholder control used to assign a Template for C1CalendarDayTemplate = control.
	/// </summary>
	[ToolboxItem( false )]
	public class C1CalendarTemplateContainer : Panel, INamingContainer
	{
		/// <summary>
		/// Constructor for C1CalendarTemplateContainer.
		/// </summary>
		public C1CalendarTemplateContainer()
			: base()
		{
		}
	}
	#endregion Support Custom Day Template
}
