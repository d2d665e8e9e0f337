using System.ComponentModel;
using System.Web.UI;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Holds the controls of an item's template; binding expressions reach the item through
	/// Container.Item.
	/// </summary>
	[ToolboxItem(false)]
	public class C1NavigationListItemTemplateContainer : Control, INamingContainer, IDataItemContainer
	{
		private readonly int _index;
		private readonly C1NavigationListItem _item;

		/// <summary>
		/// Initializes a container for the item at the index.
		/// </summary>
		public C1NavigationListItemTemplateContainer(int index, C1NavigationListItem item)
		{
			_index = index;
			_item = item;
		}

		/// <summary>
		/// Gets the item the template belongs to.
		/// </summary>
		public C1NavigationListItem Item
		{
			get { return _item; }
		}

		/// <summary>
		/// Gets the index of the item within its owner.
		/// </summary>
		public int ItemIndex
		{
			get { return _index; }
		}

		object IDataItemContainer.DataItem
		{
			get { return _item; }
		}

		int IDataItemContainer.DataItemIndex
		{
			get { return _index; }
		}

		int IDataItemContainer.DisplayIndex
		{
			get { return _index; }
		}
	}
}
