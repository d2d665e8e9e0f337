/*
 * Item collection for a segmented buttons control that reuses the tab bar item collection logic.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.UI;
using System.Security.Permissions;
using System.Drawing.Design;


namespace C1.Web.iPhone.C1SegmentedButtons
{
	[Editor("System.Windows.Forms.Design.CollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
	public class C1SegmentedButtonsCollection: C1.Web.iPhone.C1TabBarController.C1TabBarItemCollectionBase
	{
		/// <summary>
		/// The owner given here becomes the controller that is set on each item inserted or
		/// replaced.
		/// </summary>
		public C1SegmentedButtonsCollection( C1SegmentedButtons owner)
				: base(owner)
		{ }
	}
	
}
