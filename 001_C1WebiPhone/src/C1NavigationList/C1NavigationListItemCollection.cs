using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Web.UI;

namespace C1.Web.iPhone.C1NavigationList
{
    /// <summary>
    /// Specifies the event that occurs before an item is data bound.
    /// </summary>
    public delegate void BeforeItemDataBindEventHandler(BeforeItemDataBindEventArgs eventArgs);

    /// <summary>
    /// Specifies the event that occurs when an item is data bound to its model.
    /// </summary>
    public delegate void ItemDataBoundEventHandler(ItemDataBoundEventArgs eventArgs);

    /// <summary>
    /// Specifies the event that occurs when an item is deleted.
    /// </summary>
    /// <param name="item">C1NavigationListItem instance.</param>
    /// <param name="eventArgs">The event data.</param>
    public delegate void ItemDeleteHandler(C1NavigationListItem item, ItemDeleteEventArgs eventArgs);

	/// <summary>
	/// The items of a <see cref="C1NavigationList"/> or of one of its items.
	/// </summary>
	public class C1NavigationListItemCollection : IList<C1NavigationListItem>, IList, IStateManager
	{
		private readonly IC1NavigationListItemCollectionOwner _owner;
		private readonly List<C1NavigationListItem> _items = new List<C1NavigationListItem>();
		private bool _tracking;

		/// <summary>
		/// Initializes a new collection whose items belong to <paramref name="owner"/>.
		/// </summary>
		public C1NavigationListItemCollection(IC1NavigationListItemCollectionOwner owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Gets the owner of the items.
		/// </summary>
		public IC1NavigationListItemCollectionOwner Owner
		{
			get { return _owner; }
		}

		private C1NavigationList NavigationList
		{
			get { return _owner is C1NavigationList ? (C1NavigationList)_owner : ((C1NavigationListItem)_owner).NavigationList; }
		}

		private void Changed()
		{
			C1NavigationList list = NavigationList;
			if (list != null)
			{
				list.SetDirty();
				list.OnItemsStructureChanged();
			}
		}

		/// <summary>
		/// Gets or sets the item at the index.
		/// </summary>
		public C1NavigationListItem this[int index]
		{
			get { return _items[index]; }
			set
			{
				_items[index].SetOwner(null);
				_items[index] = value;
				Attach(value);
			}
		}

		/// <summary>
		/// Gets the number of items.
		/// </summary>
		public int Count
		{
			get { return _items.Count; }
		}

		private void Attach(C1NavigationListItem item)
		{
			if (item.Owner != null && item.Owner != _owner)
				item.Owner.Items.Remove(item);
			item.SetOwner(_owner);
			if (_tracking)
				item.TrackViewState();
			Changed();
		}

		/// <summary>
		/// Adds an item at the end.
		/// </summary>
		public void Add(C1NavigationListItem item)
		{
			Insert(_items.Count, item);
		}

		/// <summary>
		/// Inserts an item at the index.
		/// </summary>
		public void Insert(int index, C1NavigationListItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			_items.Insert(index, item);
			Attach(item);
		}

		/// <summary>
		/// Removes the item at the index.
		/// </summary>
		public void RemoveAt(int index)
		{
			C1NavigationListItem item = _items[index];
			_items.RemoveAt(index);
			item.SetOwner(null);
			Changed();
		}

		/// <summary>
		/// Removes the item.
		/// </summary>
		public bool Remove(C1NavigationListItem item)
		{
			int index = _items.IndexOf(item);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		public void Clear()
		{
			foreach (C1NavigationListItem item in _items)
				item.SetOwner(null);
			_items.Clear();
			Changed();
		}

		/// <summary>
		/// Gets the index of the item, or -1.
		/// </summary>
		public int IndexOf(C1NavigationListItem item)
		{
			return _items.IndexOf(item);
		}

		/// <summary>
		/// Tells whether the item is in the collection.
		/// </summary>
		public bool Contains(C1NavigationListItem item)
		{
			return _items.Contains(item);
		}

		/// <summary>
		/// Copies the items into an array.
		/// </summary>
		public void CopyTo(C1NavigationListItem[] array, int arrayIndex)
		{
			_items.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Returns an enumerator that also serves the option item collection of an option list.
		/// </summary>
		public IEnumerator<C1NavigationListItem> GetEnumerator()
		{
			return new ItemEnumerator(_items);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Marks the state of every item as changed, so that all of it is saved.
		/// </summary>
		internal void ResetDirty()
		{
			foreach (C1NavigationListItem item in _items)
				item.ResetDirty();
		}

		private sealed class ItemEnumerator : IEnumerator<C1NavigationListItem>, IEnumerator<C1NavigationListOptionItem>
		{
			private readonly List<C1NavigationListItem> _list;
			private int _index = -1;

			internal ItemEnumerator(List<C1NavigationListItem> list)
			{
				_list = list;
			}

			public C1NavigationListItem Current
			{
				get { return _list[_index]; }
			}

			C1NavigationListOptionItem IEnumerator<C1NavigationListOptionItem>.Current
			{
				get { return (C1NavigationListOptionItem)_list[_index]; }
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				return ++_index < _list.Count;
			}

			public void Reset()
			{
				_index = -1;
			}

			public void Dispose()
			{
			}
		}

		#region IList, ICollection

		bool ICollection<C1NavigationListItem>.IsReadOnly
		{
			get { return false; }
		}

		int IList.Add(object value)
		{
			Add((C1NavigationListItem)value);
			return _items.Count - 1;
		}

		bool IList.Contains(object value)
		{
			return value is C1NavigationListItem && Contains((C1NavigationListItem)value);
		}

		int IList.IndexOf(object value)
		{
			return value is C1NavigationListItem ? IndexOf((C1NavigationListItem)value) : -1;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (C1NavigationListItem)value);
		}

		void IList.Remove(object value)
		{
			if (value is C1NavigationListItem)
				Remove((C1NavigationListItem)value);
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (C1NavigationListItem)value; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)_items).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return ((ICollection)_items).SyncRoot; }
		}

		#endregion

		#region IStateManager

		bool IStateManager.IsTrackingViewState
		{
			get { return _tracking; }
		}

		void IStateManager.TrackViewState()
		{
			_tracking = true;
			foreach (C1NavigationListItem item in _items)
				item.TrackViewState();
		}

		/// <summary>
		/// Saves each item's state; when the list tracks its structure, each entry also names
		/// the item's type, so that the items can be made again on postback.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			C1NavigationList list = NavigationList;
			bool structure = list != null && list.TrackItemsStructure;
			object[] states = new object[_items.Count];
			bool any = structure;
			for (int i = 0; i < _items.Count; i++)
			{
				object state = _items[i].SaveViewState();
				states[i] = structure ? new object[] { _items[i].GetType().FullName, state } : state;
				any |= state != null;
			}
			return any ? states : null;
		}

		void IStateManager.LoadViewState(object savedState)
		{
			object[] states = savedState as object[];
			if (states == null)
				return;
			C1NavigationList list = NavigationList;
			bool structure = list != null && list.TrackItemsStructure;
			for (int i = 0; i < states.Length; i++)
			{
				object state = states[i];
				if (structure)
				{
					object[] pair = (object[])states[i];
					Type type = typeof(C1NavigationListItem).Assembly.GetType((string)pair[0]);
					if (i >= _items.Count || _items[i].GetType() != type)
					{
						if (i < _items.Count)
							RemoveAt(i);
						Insert(i, (C1NavigationListItem)Activator.CreateInstance(type));
					}
					state = pair[1];
				}
				if (i < _items.Count && state != null)
					_items[i].LoadViewState(state);
			}
			if (structure)
				while (_items.Count > states.Length)
					RemoveAt(_items.Count - 1);
		}

		#endregion
	}
}
