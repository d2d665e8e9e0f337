/*
 * Presents an option-list item's children as a typed list of option items without keeping a second
 * store. The collection wraps the owner's own Items collection and forwards every call to it,
 * casting elements to C1NavigationListOptionItem on typed reads. C1NavigationListOptionListItem
 * builds this wrapper in its constructor and hides the base Items and Template from designers. It
 * reports the text of the first checked option as its detail text and adds its own CSS class.
 * Because the wrapper and Items share one list, an item added through either is seen through both.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Provides collection object for C1NavigationListOptionItem
	/// </summary>
	public class C1NavigationListOptionItemCollection : IList<C1NavigationListOptionItem>, IList
	{
		/// <summary>
		/// The owner's Items collection, captured once in the constructor; every member of this
		/// wrapper reads and writes it directly.
		/// </summary>
		private C1NavigationListItemCollection _collection;

		public C1NavigationListOptionItemCollection( C1NavigationListOptionListItem owner )
		{
			// A null owner is rejected here with an HttpException, instead of failing later on the
			// first forwarded call.
			if ( owner == null )
				throw new System.Web.HttpException( "owner parameter for C1NavigationListOptionItemCollection can not be null" );
			_collection = owner.Items;
		}

		#region IList<C1NavigationListOptionItem> Members

		public int IndexOf( C1NavigationListOptionItem item )
		{
			return _collection.IndexOf( item );
		}

		public void Insert( int index, C1NavigationListOptionItem item )
		{
			_collection.Insert( index, item );
		}

		public void RemoveAt( int index )
		{
			_collection.RemoveAt( index );
		}

		public C1NavigationListOptionItem this[ int index ]
		{
			get
			{
				// The explicit cast throws InvalidCastException if the shared collection holds an
				// element that is not an option item, for example one added through Items or the
				// untyped IList members.
				return ( C1NavigationListOptionItem) _collection[ index ];
			}
			set
			{
				_collection[ index ] = value;
			}
		}

		#endregion

		#region ICollection<C1NavigationListOptionItem> Members

		public void Add( C1NavigationListOptionItem item )
		{
			_collection.Add( item );
		}

		public void Clear()
		{
			_collection.Clear();
		}

		public bool Contains( C1NavigationListOptionItem item )
		{
			return _collection.Contains( item );
		}

		public void CopyTo( C1NavigationListOptionItem[] array, int arrayIndex )
		{
			_collection.CopyTo( array, arrayIndex );
		}

		public int Count
		{
			get 
			{
				return _collection.Count;
			}
		}

		public bool IsReadOnly
		{
			get 
			{
				// IsReadOnly and Remove go through the generic ICollection view of the base item
				// type; Remove passes the option item as a base item.
				return ( _collection as System.Collections.Generic.ICollection<C1NavigationListItem> ) .IsReadOnly ;
			}
		}

		public bool Remove( C1NavigationListOptionItem item )
		{
			return ( _collection as System.Collections.Generic.ICollection<C1NavigationListItem> ).Remove( item );
		}

		#endregion

		#region IEnumerable<C1NavigationListOptionItem> Members

		public IEnumerator<C1NavigationListOptionItem> GetEnumerator()
		{
			// Each element of the shared collection is cast to an option item as it is returned.
			for ( int i = 0; i < _collection.Count; i++ )
				yield return ( C1NavigationListOptionItem ) _collection[ i ];
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Non-generic enumeration returns the shared collection's own enumerator, so elements come
		/// out uncast, unlike the typed enumerator above.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _collection.GetEnumerator();
		}

		#endregion

		#region ICollection Members

		public void CopyTo( System.Array array, int index )
		{
			( _collection as ICollection ).CopyTo( array, index );
		}

		public bool IsSynchronized
		{
			get 
			{
				return ( _collection as ICollection ).IsSynchronized ;
			}
		}

		public object SyncRoot
		{
			get 
			{
				return ( _collection as ICollection ).SyncRoot ;
			}
		}

		#endregion

		#region IList Members

		/// <summary>
		/// The untyped IList members forward to the IList view of the shared collection; this
		/// wrapper adds no type check of its own, so any check comes from that collection.
		/// </summary>
		public int Add( object value )
		{
			return ( _collection as IList ).Add( value );
		}

		public bool Contains( object value )
		{
			return ( _collection as IList ).Contains( value );
		}

		public int IndexOf( object value )
		{
			return ( _collection as IList ).IndexOf( value );
		}

		public void Insert( int index, object value )
		{
			( _collection as IList ).Insert( index, value );
		}

		public bool IsFixedSize
		{
			get 
			{
				return ( _collection as IList ).IsFixedSize ;
			}
		}

		public void Remove( object value )
		{
			( _collection as IList ).Remove( value );
		}

		/// <summary>
		/// The explicit IList indexer returns the raw element, without the cast that the typed
		/// indexer applies.
		/// </summary>
		object IList.this[ int index ]
		{
			get
			{
				return ( _collection as IList )[ index ];
			}
			set
			{
				( _collection as IList )[ index ] = value;
			}
		}
		#endregion
	}

	/// <summary>
	/// List item that holds a collection of option items.
	/// </summary>
	[ToolboxItem( false )]
	[DefaultProperty( "Text" )]
	public class C1NavigationListOptionListItem : C1NavigationListItem
	{
		/// <summary>
		/// Created once per instance and shares storage with Items, so it never needs to be rebuilt
		/// or synchronised.
		/// </summary>
		private C1NavigationListOptionItemCollection _optionItems;
		/// <summary>
		/// Default constructor
		/// </summary>
		public C1NavigationListOptionListItem()
		{
			_optionItems = new C1NavigationListOptionItemCollection( this );
		}

		/// <summary>
		/// Gets a collection of option items associated with this item.
		/// </summary>
		[Browsable( false )]
		[System.Web.UI.PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[NotifyParentProperty( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[RefreshProperties( RefreshProperties.All )]
		[MergableProperty( false )]
		[Category( "Appearance" )]
		[Description( "Gets a C1NavigationListItemCollection object that includes the child items in the C1NavigationList control." )]
		[Layout( LayoutType.Appearance )]
		public virtual C1NavigationListOptionItemCollection OptionItems
		{
			get
			{
				return _optionItems;
			}
		}

		/// <summary>
		/// Gets the first checked option item, or null if none is checked.
		/// </summary>
		[Browsable( false )]
		public virtual C1NavigationListOptionItem CheckedOptionItem
		{
			get
			{
				C1NavigationListOptionItemCollection optionItems = this.OptionItems ;
				// A linear scan that returns at the first match: with options A unchecked, B
				// checked and C checked, the result is B and C is ignored; it returns null when
				// none is checked or the list is empty.
				for ( int i = 0; i < optionItems.Count; i++ )
				{
					if ( optionItems[ i ].Checked )
						return optionItems[ i ];
				}
				return null;
			}
		}

		public override string DetailText
		{
			get
			{
				// A checked option's Text takes precedence over any stored detail text; the setter
				// still stores the value, which is returned only while no option is checked.
				C1NavigationListOptionItem checkedOption = this.CheckedOptionItem;
				if ( checkedOption != null )
					return checkedOption.Text;
				return base.DetailText;
			}
			set
			{
				base.DetailText = value;
			}
		}

		/// <summary>
		/// Gets a collection of Item objects associated with this item.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override C1NavigationListItemCollection Items
		{
			get
			{
				return base.Items;
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override ITemplate Template
		{
			get
			{
				return base.Template;
			}
			set
			{
				base.Template = value;
			}
		}

		protected override string  DetermineListItemCssClasses()
		{
			string result = base.DetermineListItemCssClasses();
			// The space is added only when the base returned classes: "" gives "C1OptionListItem",
			// and "A" gives "A C1OptionListItem".
			if ( result != "" )
				result += " ";
			result += "C1OptionListItem";
			return result;
		}
	}
}
