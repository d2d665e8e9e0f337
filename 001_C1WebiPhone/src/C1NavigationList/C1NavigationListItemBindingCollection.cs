/*
 * Holds the data bindings of a navigation list and keeps a cached default binding, meaning one
 * with an empty DataMember and Depth -1. The add, replace, remove and clear events update that
 * cache. FindBinding picks the best binding for a data member and depth: an exact match first,
 * then the best wildcard match, then the default.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Threading;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Represents a collection of the C1NavigationListItemBinding objects
	/// </summary>
	public class C1NavigationListItemBindingCollection : C1ObservableItemCollection<C1NavigationList, C1NavigationListItemBinding>
	{
		private readonly C1NavigationList _owner;
		/// <summary>
		/// Maintained only by the event handlers below and by FindDefaultItem; it is null when no
		/// qualifying binding is known.
		/// </summary>
		private C1NavigationListItemBinding _defaultItemBinding;

		internal C1NavigationListItemBindingCollection(C1NavigationList C1NavigationList)
			: base((C1NavigationList)C1NavigationList)
		{
			this._owner = C1NavigationList;
			// The handlers are subscribed in the constructor so the cached default follows every
			// change to the collection.
			this.Cleared += new CollectionChangedEventHandler(this.OnCleared);
			this.ItemAdded += new CollectionChangedEventHandler(this.OnItemAdded);
			this.ItemRemoved += new CollectionChangedEventHandler(this.OnItemRemoved);
			this.ItemReplaced += new CollectionChangedEventHandler(this.OnItemReplaced);
		}

		#region Events

		private void OnCleared(object sender, CollectionChangedEventArgs e)
		{
			// Clearing the collection leaves no candidates, so the cache is reset.
			this._defaultItemBinding = null;
		}

		private void OnItemReplaced(object sender, CollectionChangedEventArgs e)
		{
			C1NavigationListItemBinding binding = e.Item as C1NavigationListItemBinding;
			if (binding != null && binding.DataMember.Length == 0 && binding.Depth == -1)
				this._defaultItemBinding = binding;
		}

		private void OnItemRemoved(object sender, CollectionChangedEventArgs e)
		{
			// Removing the cached default triggers a rescan, which takes the first remaining
			// qualifying binding in collection order, or null if none is left.
			if (e.Item == this._defaultItemBinding)
				this.FindDefaultItem();
		}

		private void OnItemAdded(object sender, CollectionChangedEventArgs e)
		{
			C1NavigationListItemBinding binding = e.Item as C1NavigationListItemBinding;
			// A qualifying binding that is added replaces the cached default even if another one
			// already qualifies, so the most recently added one wins.
			if (binding != null && binding.DataMember.Length == 0 && binding.Depth == -1)
				this._defaultItemBinding = binding;
		}

		#endregion

		#region Implementation

		private void FindDefaultItem()
		{
			this._defaultItemBinding = null;
			foreach (C1NavigationListItemBinding nb in this)
			{
				if (nb.Depth == -1 && nb.DataMember.Length == 0)
				{
					this._defaultItemBinding = nb;
					return;
				}
			}
		}

		internal C1NavigationListItemBinding FindBinding(string dataMember, int depth)
		{
			C1NavigationListItemBinding wildCardMatch = null;
			int wildCardMatchValue = 0;

			// An empty data member becomes null. String.Compare never treats null as equal to "",
			// so an empty request cannot match any binding by name and can only hit a wildcard or
			// the default.
			if (dataMember != null && dataMember.Length == 0)
				dataMember = null;

			foreach (C1NavigationListItemBinding binding in this)
			{
				// Each binding is checked against both rules. A match on depth with an empty
				// DataMember scores 1; a name match with Depth -1 scores 2 and outranks it; the
				// first binding at each score is kept. For the request ("Orders", 2) with A("", 2)
				// and B("Orders", -1), A scores 1, B scores 2, and B is returned.
				if (binding.Depth == depth)
				{
					if (string.Compare(binding.DataMember, dataMember, true, Thread.CurrentThread.CurrentCulture) == 0)
						return binding;

					if (wildCardMatchValue < 1)
					{
						if (binding.DataMember.Length == 0)
						{
							wildCardMatch = binding;
							wildCardMatchValue = 1;
						}
					}
				}

				if (string.Compare(binding.DataMember, dataMember, true, Thread.CurrentThread.CurrentCulture) == 0)
				{
					if (binding.Depth == depth)
						return binding;

					if (wildCardMatchValue < 2)
					{
						if (binding.Depth == -1)
						{
							wildCardMatch = binding;
							wildCardMatchValue = 2;
						}
					}
				}
			}

			if (wildCardMatch != null)
				return wildCardMatch;

			// The cached default may have had its DataMember or Depth changed since it was cached.
			// It is rechecked, and the collection rescanned if it no longer qualifies.
			if (this._defaultItemBinding != null)
			{
				if (this._defaultItemBinding.Depth != -1 || this._defaultItemBinding.DataMember.Length != 0)
					FindDefaultItem();

				return this._defaultItemBinding;
			}

			return null;
		}

		#endregion
	}
}
