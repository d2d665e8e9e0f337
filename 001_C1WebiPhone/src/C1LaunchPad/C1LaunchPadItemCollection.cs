using System.ComponentModel;

namespace C1.Web.iPhone.C1LaunchPad
{
	/// <summary>
	/// Collection class for the <see cref="C1.Web.iPhone.C1LaunchPad.C1LaunchPadItem"/> items in the C1LaunchPad control.
	/// </summary>
	public class C1LaunchPadItemCollection :
		C1ObservableItemCollection<C1LaunchPad, C1LaunchPadItem>,
		IJsonEmptiable
	{
		private C1LaunchPage _page;

		#region ** constructor

		/// <summary>
		/// Initializes a new instance of the C1LaunchPadItemCollection class.
		/// </summary>
		/// <param name="owner">the C1LaunchPad.</param>
		/// <param name="page">C1LaunchPage</param>
		public C1LaunchPadItemCollection(C1LaunchPad owner, C1LaunchPage page)
			: base(owner)
		{
			// Null when the collection belongs to the launch pad toolbar rather than a page.
			this._page = page;
		}
		#endregion

		#region ** properties
		/// <summary>
		/// Returns the parent <see cref="C1.Web.iPhone.C1LaunchPad.C1LaunchPage"/>.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1LaunchPage Page
		{
			get
			{
				return this._page;
			}
		}
		#endregion

		#region ** methods

		/// <summary>
		/// Clears collection.
		/// </summary>
		public void Clear()
		{
			this.ClearItems();
		}

		/// <summary>
		/// Adds an item to collection.
		/// </summary>
		/// <param name="child">The <see cref="C1.Web.iPhone.C1LaunchPad.C1LaunchPadItem"/> to add.</param>
		public void Add(C1LaunchPadItem child)
		{
			// Null items are silently ignored.
			if (child != null)
			{
				this.Insert(this.Count, child);
			}
		}

		/// <summary>
		/// Inserts item in collection in specified position.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="child">Child item.</param>
		public void Insert(int index, C1LaunchPadItem child)
		{
			// Every inserted item gets this collection's owner for URL resolution, whatever path
			// adds it.
			child.SetOwner(Owner);

			// On an empty collection the item always goes to index 0, whatever index was passed.
			if (Count == 0)
			{
				InsertItem(0, child);
			}
			else
			{
				InsertItem(index, child);
			}
		}

		/// <summary>
		/// Removes from collection.
		/// </summary>
		/// <param name="child">The <see cref="C1.Web.iPhone.C1LaunchPad.C1LaunchPadItem"/> to remove.</param>
		public void Remove(C1LaunchPadItem child)
		{
			// An item not in the collection yields index -1 and RemoveItem is called with that.
			RemoveAt(IndexOf(child));
		}

		/// <summary>
		/// Removes from collection.
		/// </summary>
		/// <param name="index">The index of <see cref="C1.Web.iPhone.C1LaunchPad.C1LaunchPadItem"/> to remove.</param>
		public void RemoveAt(int index)
		{
			this.RemoveItem(index);
		}

		#endregion

		#region ** IJsonEmptiable inferface implementations

		/// <summary>
		/// Gets a value indicating whether this instance is empty.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		public bool IsEmpty
		{
			get
			{
				// Lets JSON serialization treat an empty collection as empty.
				return base.Count <= 0;
			}
		}
		#endregion
	}
}
