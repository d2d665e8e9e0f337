namespace C1.Web.iPhone.C1ViewScroller
{
    public class C1ScrollerItemsCollection : C1ObservableItemCollection<C1ViewScroller, C1ScrollerItem>, IJsonEmptiable
    {
        public C1ScrollerItemsCollection(C1ViewScroller owner)
            : base(owner)
        {
        }
		/// <summary>
		/// Removes all the items from a C1ScrollerItemsCollection.
		/// </summary>
		public void Clear()
        {
            ClearItems();
        }
        /// <summary>
		/// Appends a new item to the end of a C1ScrollerItemsCollection.
		/// </summary>
		/// <param name="child">The items to append to the end of the C1ScrollerItemsCollection. The value can be null.</param>
        public void Add(C1ScrollerItem child)
        {
            // A null item is skipped here, whereas Insert expects a non-null item.
            if (child != null) Insert(Count, child);
        }
        /// <summary>
		/// Inserts the specified item at the specified index in a C1ScrollerItemsCollection.
		/// </summary>
		/// <param name="index">The index at which item will be inserted.</param>
		/// <param name="child">The item.</param>
        public void Insert(int index, C1ScrollerItem child)
        {
            // Attaching the item first lets its ScrollToId and Index resolve against this
            // scroller.
            child.IAttachViewScroller(Owner);
            // On an empty collection the requested index is ignored and the item goes to position
            // 0.
            if (Count == 0)
            {
                InsertItem(0, child);
                return;
            }
            InsertItem(index, child);
        }
        /// <summary>
		/// Removes the specified item from a C1ScrollerItemsCollection.
		/// </summary>
        /// <param name="child">The specified item.</param>
        public void Remove(C1ScrollerItem child)
        {
            // An item that is not in the collection gives IndexOf a value of -1, which is then
            // passed to RemoveItem.
            RemoveAt(IndexOf(child));
        }
        /// <summary>
		/// Removes the item at the specified index from a C1ScrollerItemCollection.
		/// </summary>
		/// <param name="index">The zero-based index of a item to removed.</param>
        public new void RemoveAt(int index)
        {
            RemoveItem(index);
        }

        #region IJsonEmptiable Members

        public bool IsEmpty
        {
            get { return Count <= 0; }
        }

        #endregion
    }
}
