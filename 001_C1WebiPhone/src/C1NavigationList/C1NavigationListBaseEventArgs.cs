using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// C1NavigationList event delegate for all NavigationList events.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
#if DUPLICATE_OF_C1NAVIGATIONLIST // the delegate is built from C1NavigationList.cs
	public delegate void C1NavigationListBaseEventHandler(object sender, C1NavigationListBaseEventArgs e);
#endif



	/// <summary>
	/// Describe event arguments for C1NavigationList items.
	/// </summary>
	public sealed class C1NavigationListBaseEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Kept as a separate field because CommandEventArgs has no command source of its own.
		/// </summary>
		object _CommandSource;
		private C1NavigationListItem _Item;

		/// <summary>
		/// Create instance of <c>C1NavigationListBaseEventArgs</c> class.
		/// </summary>
		/// <param name="item"></param>
		public C1NavigationListBaseEventArgs(C1NavigationListItem item)
			: this(item, item, new CommandEventArgs(item.CommandName, item.CommandArgument))
		{
			// This repeats what the chained constructor already stored, so the result is the same.
			this._CommandSource = item;
		}

		/// <summary>
		/// Create instance of <c>C1NavigationListBaseEventArgs</c> class.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="commandSource"></param>
		/// <param name="originalArgs"></param>
		public C1NavigationListBaseEventArgs(C1NavigationListItem item, object commandSource, CommandEventArgs originalArgs)
			: base(originalArgs)
		{
			this._Item = item;
			this._CommandSource = commandSource;
		}

		/// <summary>
		/// Command source.
		/// </summary>
		public object CommandSource
		{
			get
			{
				return _CommandSource;
			}
		}

		/// <summary>
		/// Returns C1NavigationListItem.
		/// </summary>
		public C1NavigationListItem Item
		{
			get
			{
				return this._Item;
			}
		}
	}
}
