/*
 * Holds a tab bar controller's items and, on each insert or replace, points the item at the owning
 * controller before storing it.
 */
using System.Windows.Forms;
using System.Web.UI;
using System.Security.Permissions;
using System.Drawing.Design;


namespace C1.Web.iPhone.C1TabBarController
{
	public class C1TabBarItemCollectionBase : C1ObservableItemCollection<C1TabBarControllerBase, C1TabBarItemBase>
	{
		public C1TabBarItemCollectionBase(C1TabBarControllerBase owner)
			: base(owner) { }

		protected override void InsertItem(int index, C1TabBarItemBase item)
		{
			// This runs before the base call, so the item already knows its controller when the
			// base collection stores it.
			item.SetTabBarController(this.Owner);
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, C1TabBarItemBase item)
		{
			item.SetTabBarController(this.Owner);
			base.SetItem(index, item);
		}
	}


}
