using System.ComponentModel;
using System.Web.UI;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Provides data for the <see cref="C1NavigationList.BeforeItemDataBind"/> event: the handler
	/// may cancel the item or put another item in its place.
	/// </summary>
	public class BeforeItemDataBindEventArgs : CancelEventArgs
	{
		private C1NavigationListItem _item;
		private readonly IHierarchyData _data;

		/// <summary>
		/// Initializes the event data for the item made for the data item.
		/// </summary>
		public BeforeItemDataBindEventArgs(C1NavigationListItem item, IHierarchyData data)
		{
			_item = item;
			_data = data;
		}

		/// <summary>
		/// Gets or sets the item that will be added and bound.
		/// </summary>
		public C1NavigationListItem Item
		{
			get { return _item; }
			set { _item = value; }
		}

		/// <summary>
		/// Gets the data item.
		/// </summary>
		public IHierarchyData DataItem
		{
			get { return _data; }
		}
	}

	/// <summary>
	/// Provides data for the <see cref="C1NavigationList.ItemDataBound"/> event.
	/// </summary>
	public class ItemDataBoundEventArgs : System.EventArgs
	{
		private readonly C1NavigationListItem _item;
		private readonly IHierarchyData _data;

		/// <summary>
		/// Initializes the event data for the item bound to the data item.
		/// </summary>
		public ItemDataBoundEventArgs(C1NavigationListItem item, IHierarchyData data)
		{
			_item = item;
			_data = data;
		}

		/// <summary>
		/// Gets the bound item.
		/// </summary>
		public C1NavigationListItem Item
		{
			get { return _item; }
		}

		/// <summary>
		/// Gets the data item.
		/// </summary>
		public IHierarchyData DataItem
		{
			get { return _data; }
		}
	}

	/// <summary>
	/// Provides data for the <see cref="C1NavigationList.ItemDelete"/> event; a handler that sets
	/// Cancel keeps the item.
	/// </summary>
	public class ItemDeleteEventArgs : CancelEventArgs
	{
	}
}
