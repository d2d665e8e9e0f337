using System;
using System.Linq;

namespace C1.Web.iPhone.C1PickerView
{
	/// <summary>
	/// C1Picker	control collection.
	/// </summary>
	public class C1PickerCollection
		: C1ObservableItemCollection<
			C1PickerView,
			C1Picker
		>,IJsonEmptiable
	{
		/// <summary>
		/// Initialize an instance of C1PickerCollection.
		/// </summary>
		public C1PickerCollection(C1PickerView owner):base(owner)
		{

		}

		/// <summary>
		/// Remove all picker objects stored in the collection.
		/// </summary>
		public void Clear()
		{
			this.ClearItems();
		}

		/// <summary>
		/// Adds the specified picker object to the collection.
		/// </summary>
		/// <param name="child">New C1Picker object to be added.</param>
		public void Add(C1Picker child)
		{
			// Null children are skipped without error; anything else is appended at the current
			// Count.
			if (child != null)
				this.Insert(this.Count, child);
		}

		/// <summary>
		/// Inserts the picker into the specified index, and the item who has this index will be set the very next to current one. 
		/// </summary>
		/// <param name="index">Reference index whether the current will be inserted.</param>
		/// <param name="child">New C1Picker object to be added.</param>
		public void Insert(int index, C1Picker child)
		{
			// On an empty collection the child always goes to position 0, even if a different
			// index was passed.
			if (Count == 0)
			{
				InsertItem(0, child);
			}
			else
			{
				InsertItem(index, child);
			}
			// The inserted child and the items after it get their owner and their position.
			for (int i = IndexOf(child); i < Count; i++)
				this[i].SetPicker(this.Owner, i);
		}

		/// <summary>
		/// Remove the object of specified picker.
		/// </summary>
		/// <param name="child">C1Picker object to be removed.</param>
		public void Remove(C1Picker child)
		{
			// A child not in the collection gives IndexOf -1. RemoveItem then reads base[-1],
			// which throws ArgumentOutOfRangeException.
			RemoveAt(IndexOf(child));
		}

		/// <summary>
		/// Remove the object who's index is eqauls the specified index.
		/// </summary>
		/// <param name="index">Index of picker that will be removed.</param>
		public void RemoveAt(int index)
		{
			RemoveItem(index);
		}

        /// <summary>
        /// Indicates whether the collection has zero items.
        /// </summary>
        public bool IsEmpty
        {
            get { return Count <= 0; }
        }
	}
}
