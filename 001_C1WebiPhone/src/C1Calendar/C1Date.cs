using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace C1.Web.iPhone.C1Calendar
{
	/// <summary>
	/// Wrapper of System.DateTime class which can be serialized to JSON
	/// </summary>
	public class C1Date : IComparable
	{
		/// <summary>
		/// Always holds a date at midnight because every constructor and the setter strip the time
		/// part.
		/// </summary>
		DateTime _date;

		/// <summary>
		/// Constructor to create an instance of C1Date class.
		/// </summary>
		public C1Date()
			: this( DateTime.Now )
		{
		}

		/// <summary>
		/// Constructor to create an instance of C1Date class.
		/// </summary>
		/// <param name="date">Date</param>
		public C1Date( DateTime date )
			: this( date.Year, date.Month, date.Day )
		{
		}

		/// <summary>
		/// Constructor to create an instance of C1Date class.
		/// </summary>
		public C1Date( int year, int month, int day )
		{
			// Throws ArgumentOutOfRangeException for an invalid year, month or day combination.
			_date = new DateTime( year, month, day );
		}

		#region Object model

		/// <summary>
		/// Gets or sets the date stored in this wrapper.
		/// </summary>
		[Description("Gets or sets the date stored in this wrapper."), Json(true, true, null)]
		public DateTime Date
		{
			get
			{
				return _date;
			}
			set
			{
				// Time of day is discarded to keep the midnight invariant.
				_date = value.Date;
			}
		}

		#endregion

		#region IComparable Members

		int IComparable.CompareTo( object obj )
		{
			C1Date date = ( obj as C1Date );
			// A null or non-C1Date object sorts after this one.
			if ( date == null )
				return -1;
			return this.Date.CompareTo( date.Date );
		}

		#endregion
	}


	/// <summary>
	/// Implements a collection of DateTime class
	/// </summary>
	public class C1DateCollection : CollectionBase
	{
		#region ** Constructor

		/// <summary>
		/// Constructure to create an instance of C1DateCollection class
		/// </summary>
		public C1DateCollection()
		{
		}

		#endregion
		#region ** Public/internal methods

		/// <summary>
		/// This method adds a C1DateCollection to the end of the collection.
		/// </summary>
		/// <param name="date">The object to be added to the end of the C1Date. The value can be null.</param>
		/// <returns>The index of the collection.</returns>
		public virtual int Add( DateTime date )
		{
			return this.Add( new C1Date( date ) );
		}
		/// <summary>
		/// Adds a new date to this collection
		/// </summary>
		/// <param name="date">The date to add</param>
		/// <returns>The index of the new date.</returns>
		public virtual int Add( C1Date date )
		{
			// Don't allow dups
			if ( Contains( (C1Date)date ) )
				return IndexOf( date );
			// We need to insert the date in the right position,
			// so the sequence remains sorted.
			IList list = this.List;
			// Scans for the first later date and inserts in front of it, keeping ascending order;
			// e.g. adding 5 May to [1 May, 9 May] inserts at index 1.
			for ( int i = 0; i < list.Count; i++ )
			{
				C1Date cur = ( list[i] as C1Date );
				if ( cur.Date > date.Date )
				{
					// Insert our date here
					list.Insert( i, date );
					return i;
				}
			}
			// Append date to the end
			return this.List.Add( date );
		}
		/// <summary>
		/// Added the array of DateTime range to the end of collection.
		/// </summary>
		/// <param name="dates">The array of type C1Date to be added to the end of the collection</param>
		public virtual void AddRange( C1Date[] dates )
		{
			// Unlike Add this appends without sorting or duplicate checks, so the ordered, unique
			// invariant can break; a null array throws NullReferenceException.
			for ( int i = 0; i < dates.Length; i++ )
			{
				List.Add( dates[i] );
			}
		}

        /// <summary>
        /// Adds the range of DateTime to the end of collection.
        /// </summary>
        /// <param name="start">The start from which the dates are to be added.</param>
        /// <param name="end">The date upto and not including which the dates are to be added.</param>
		public virtual void AddRange( DateTime start, DateTime end )
		{
			// Reversed bounds are swapped so the range is always walked forward.
			if ( end < start )
			{
				DateTime swap = end;
				end = start;
				start = swap;
			}

			// The end day is excluded: 1 May to 4 May adds 1, 2 and 3 May; equal dates add
			// nothing.
			for ( DateTime curd = start.Date; curd < end.Date; curd = curd.AddDays( 1 ) )
			{
				this.Add( new C1Date( curd ) );
			}
		}


		/// <summary>
		/// Removes all C1Dates from the C1DateCollection. Clear collection
		/// </summary>
		public void Clear()
		{
			List.Clear();
		}

		/// <summary>
		///  Makes a clone of this collection.
		/// </summary>
		/// <returns>A clone of this collection.</returns>
		public virtual C1DateCollection Clone()
		{
			C1DateCollection clone = new C1DateCollection();
			// Fast clone.
			clone.InnerList.AddRange( this.InnerList );
			return clone;
		}

		/// <summary>
		/// This method determines whether the C1DateCollection contains a specific value.
		/// </summary>
		/// <param name="date">The Values to determine whether it contains in the C1DateCollection.</param>
		/// <returns>The boolean value of result</returns>
		public bool Contains( DateTime date )
		{
			for ( int i = 0; i < List.Count; i++ )
			{
				// Stored dates are at midnight, so a DateTime carrying a time part never matches.
				if ( ( (C1Date)List[i] ).Date == date )
					return true;
			}
			return false;
		}

		/// <summary>
		/// This method determines whether the C1DateCollection contains a specific value.
		/// </summary>
		/// <param name="date">The Values to determine whether it contains in the C1DateCollection.</param>
		/// <returns>The boolean value of result</returns>
		public bool Contains( C1Date date )
		{
			// A null argument throws NullReferenceException here.
			DateTime val = date.Date;
			for ( int i = 0; i < List.Count; i++ )
			{
				if ( ( (C1Date)List[i] ).Date == val )
					return true;
			}
			return false;
		}

		/// <summary>
		/// This method searches for the specified C1Date and returns the zero-based index of the first occurrence within the C1DateCollection.
		/// </summary>
		/// <param name="date">The date to locate in the C1Date, the value can be null.</param>
		/// <returns>The zero-based index of the first occurrence of value.</returns>
		public int IndexOf( DateTime date )
		{
			for ( int i = 0; i < List.Count; i++ )
			{
				if ( ( (C1Date)List[i] ).Date == date )
					return i;
			}
			return -1;
		}

		/// <summary>
		/// This method searches for the specified C1Date and returns the zero-based index of the first occurrence within the C1DateCollection.
		/// </summary>
		/// <param name="date">The date to locate in the C1Date, the value can be null.</param>
		/// <returns>The zero-based index of the first occurrence of value.</returns>
		public int IndexOf( object date )
		{
			DateTime val = DateTime.MinValue;
			// An int is returned as is, treated as an index without a range check.
			if ( date is int )
				return (int)date;
			else if ( date is C1Date )
				val = ( (C1Date)date ).Date;
			else if ( date is string )
				val = DateTime.Parse( (string)date );
			else if ( date is DateTime )
				val = (DateTime)date;

			// MinValue marks an unrecognised type, so a legitimate DateTime.MinValue argument is
			// rejected too.
			if ( val == DateTime.MinValue )
				throw new ArgumentException( "Invalid parameter" );

			for ( int i = 0; i < List.Count; i++ )
			{
				if ( ( (C1Date)List[i] ).Date == val )
					return i;
			}
			return -1;
		}

		/// <summary>
		/// This method Inserts an element into the C1Date at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="date">The object to insert into the C1Date, the value can not be null.</param>
		public virtual void Insert( int index, C1Date date )
		{
			// Inserting at an arbitrary position bypasses the sorted, duplicate-free order that
			// Add keeps.
			List.Insert( index, date );
		}

		/// <summary>
		///  This method Removes the first occurrence of a specific object from the C1Date.
		/// </summary>
		/// <param name="date">The object to remove from the C1Date, the value can be null.</param>
		public virtual void Remove( C1Date date )
		{
			if ( date != null )
			{
				int index = IndexOf( date.Date );
				if ( index >= 0 )
					date = (C1Date)List[index];
			}
			List.Remove( date );
		}

		/// <summary>
		///	This method Removes the element of the C1Date at the speficed index.
		/// </summary>
		/// <param name="index">index.</param>
		public void RemoveAt( int index )
		{
			List.RemoveAt( index );
		}

		/// <summary>
		///  This method Sorts all the elements within the collection.
		/// </summary>
		public virtual void Sort()
		{
			InnerList.Sort();
		}

		/// <summary>
		/// This method Sorts all the elements within the collection, using the specified Interface object.
		/// </summary>
		/// <param name="comparer">Comparer interface to determine the sort order</param>
		public virtual void Sort( IComparer comparer )
		{
			InnerList.Sort( comparer );
		}

		/// <summary>
		/// This method Gets an array of the element of the C1Dates collection.
		/// </summary>
		public virtual DateTime[] ToArray()
		{
			C1Date[] dates = new C1Date[this.InnerList.Count];
			dates = (C1Date[])InnerList.ToArray( dates.GetType().GetElementType() );
			DateTime[] results = new DateTime[dates.Length];
			for ( int i = 0; i < dates.Length; i++ )
				results[i] = dates[i].Date;
			return results;
		}

		/// <summary>
		/// Gets/sets a specific C1Dates in this collection via a zero-based index.
		/// </summary>
		public virtual C1Date this[object obj]
		{
			get
			{
				// A null or empty key returns null; other unsupported types throw in IndexOf.
				if ( obj == null || obj is string && (string)obj == string.Empty )
					return null;

				int index = IndexOf( obj );
				if ( index < 0 )
					return null;
				else
					return ( (C1Date)List[index] );
			}
			set
			{
				// Setting through a key that matches nothing is ignored; nothing is added.
				int index = IndexOf( obj );
				if ( index < 0 )
					return;
				else
					List[index] = value;
			}
		}
		#endregion
	}
}
