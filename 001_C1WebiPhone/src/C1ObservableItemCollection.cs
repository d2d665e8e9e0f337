using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace C1.Web.iPhone
{
	/// <summary>
	/// Notified collection item indicates that change several kind of data method operation.
	/// </summary>
	public class C1ObservableItemCollection<TOwner,TItem> : Collection<TItem>
	{
		/// <summary>
		/// Indicates changed operation type for item.
		/// </summary>
		public enum ChangeType
		{
			/// <summary>
			/// An item is added.
			/// </summary>
			Added,
			/// <summary>
			/// An item is removed.
			/// </summary>
			Removed,

			/// <summary>
			/// An item is replaced.
			/// </summary>
			Replaced,

			/// <summary>
			/// Cleared all items of the collection.
			/// </summary>
			Cleared
		}

		/// <summary>
		/// Represents the method that will handle the <see cref="C1ObservableItemCollection{TOwner,TItem}.CollectionChangedEventArgs"/>.
		/// </summary>
		public delegate void CollectionChangedEventHandler(object sender, CollectionChangedEventArgs e);

		/// <summary>
		/// Provides data for the collection change events.
		/// </summary>
		public class CollectionChangedEventArgs : EventArgs
		{
			/// <summary>
			/// The fields are set once in the constructor and only read after that, so handlers
			/// cannot change what later handlers see.
			/// </summary>
			private ChangeType _type;
			private Object _item;
			private int _index;

			/// <summary>
			/// The constructor is internal, so only this assembly creates these args. Index is -1
			/// when no single position applies, as for a clear.
			/// </summary>
			internal CollectionChangedEventArgs(ChangeType type, object item, int index)
			{
				this._type = type;
				this._item = item;
				this._index = index;
			}

			/// <summary>
			/// Get the ChangeType which raised the event.
			/// </summary>
			public ChangeType ChangeType
			{
				get { return _type; }
			}

			/// <summary>
			/// Get the item which trigger event.
			/// </summary>
			public object Item
			{
				get { return this._item; }
			}

			/// <summary>
			/// Get the Zero-based index of the item which triggers the event in the Owner
			/// </summary>
			public int Index
			{
				get { return this._index; }
			}
		}

		/// <summary>
		/// Each event has its own key object, and EventHandlerList matches keys by reference. The
		/// keys are static and shared by all instances, but each collection keeps its own handler
		/// list.
		/// </summary>
		private static readonly object EventRemoved = new object();
		private static readonly object EventAdded = new object();
		private static readonly object EventCleared = new object();

		private static readonly object EventReplaced = new object();

		private TOwner _owner;
		/// <summary>
		/// The list is created with the collection, so the event accessors and the
		/// Insert/Remove/Set/Clear overrides never find it null.
		/// </summary>
		private EventHandlerList _handles = new EventHandlerList();

		/// <summary>
		/// Initializes a new instance with the specified owner.
		/// </summary>
		public C1ObservableItemCollection(TOwner owner)
		{
			this._owner = owner;
		}

		/// <summary>
		/// The owner of current instance.
		/// </summary>
        [Browsable(false)]
		public TOwner Owner
		{
			get { return this._owner; }
		}

		/// <summary>
		/// Raised after an item is replaced into the underlying collection.
		/// </summary>
        public event CollectionChangedEventHandler ItemReplaced
        {
            // EventHandlerList combines delegates under the key. Removing a handler that was never
            // added does nothing.
            add { this.Events.AddHandler(EventReplaced, value); }
            remove { this.Events.RemoveHandler(EventReplaced, value); }
        }

		/// <summary>
		/// Raised after an item is removed from the underlying collection.
		/// </summary>
        public event CollectionChangedEventHandler ItemRemoved
        {
			add { this.Events.AddHandler(EventRemoved, value); }
			remove { this.Events.RemoveHandler(EventRemoved, value); }
        }

		/// <summary>
		/// Raised after an item is inserted into the underlying collection.
		/// </summary>
		public event CollectionChangedEventHandler ItemAdded
		{
			add { this.Events.AddHandler(EventAdded, value); }
			remove { this.Events.RemoveHandler(EventAdded, value); }
		}

		/// <summary>
		/// Raised after the collection is cleared.
		/// </summary>
        public event CollectionChangedEventHandler Cleared
        {
			add { this.Events.AddHandler(EventCleared, value); }
			remove { this.Events.RemoveHandler(EventCleared, value); }
        }


		/// <summary>
		/// Gets the events that are attached to this collection.
		/// </summary>
		protected EventHandlerList Events
		{
			get { return this._handles; }
		}

		
        /// <summary>
        /// Inserts an item into the <see cref="T:System.Collections.Generic.IList`1"></see> at the specified index and also raise event <see cref="C1ObservableItemCollection{TOwner,TItem}.ItemAdded"/> to notify other components.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The item to insert.</param>
        protected override void InsertItem(int index, TItem item)
		{
			// The base insert runs first, so handlers see the item already in place. If the base
			// throws, for example on an out-of-range index, nothing changes and no event is
			// raised.
			base.InsertItem(index, item);
			// Handlers run synchronously on the caller's thread. An exception from a handler
			// reaches the caller after the item is already inserted.
			var hander = Events[EventAdded] as CollectionChangedEventHandler;
			if (hander != null)
			{
				hander.Invoke(this, new CollectionChangedEventArgs(ChangeType.Added, item, index));
			}
		}

		/// <summary>
		/// Removes the item at the specified index and also raise event <see cref="C1ObservableItemCollection{TOwner,TItem}.ItemRemoved"/> to notify other components.
		/// </summary>
		/// <param name="index">The zero-based index at which the item should be removed.</param>
		protected override void RemoveItem(int index)
		{
			// The item is read before removal because afterwards it is gone. Handlers get the
			// removed item and its former index. An out-of-range index throws here, before the
			// list changes.
			TItem item = base[index];
			base.RemoveItem(index);
			var handler = Events[EventRemoved] as CollectionChangedEventHandler;
			if (handler != null)
			{
				handler.Invoke(this, new CollectionChangedEventArgs(ChangeType.Removed, item, index));
			}
		}

		/// <summary>
		/// Removes all items from the <see cref="T:System.Collections.ObjectModel.Collection`1"></see> and also raise event <see cref="C1ObservableItemCollection{TOwner,TItem}.Cleared"/> to notify other components.
		/// </summary>
		protected override void ClearItems()
		{
			// By the time handlers run, the list is already empty. They can tell a clear apart
			// only by which event fired: the args carry ChangeType.Removed, a null item and index
			// -1.
			base.ClearItems();
			var handler = Events[EventCleared] as CollectionChangedEventHandler;
			if (handler != null)
			{
				handler.Invoke(this, new CollectionChangedEventArgs(
					                     ChangeType.Removed,
					                     null,
					                     -1));
			}
		}

		/// <summary>
		/// Replaces the element at the specified index and also raise event <see cref="C1ObservableItemCollection{TOwner,TItem}.ItemReplaced"/> to notify other components.
		/// </summary>
		/// <param name="index">The zero-based index of the element to replace.</param>
		/// <param name="item">The new value for the element at the specified index.</param>
		protected override void SetItem(int index, TItem item)
		{
			// Handlers get the new item and its index. The replaced item is not passed to them.
			base.SetItem(index, item);
			var handler = Events[EventReplaced] as CollectionChangedEventHandler;
			if (handler != null)
			{
				handler.Invoke(
					this,
					new CollectionChangedEventArgs(ChangeType.Replaced, item, index));
			}
		}

		/// <summary>
		/// The number of elements actually contained in the collection.
		/// </summary>
        [Browsable(false)]
		[System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")]
		public new int Count
		{
			// This hides Collection<T>.Count only to add designer attributes. Calls through the
			// base type return the same value.
			get { return base.Count; }
		}
	}
}
