using System.Collections.ObjectModel;
using C1.Web.iPhone.Serialization;
using C1.Web.iPhone.Design;
using System.Web.UI;
using System.Web.Script.Serialization;

namespace C1.Web.iPhone.C1LaunchPad
{
	/// <summary>
	/// Serializer for the C1LaunchPad control.
	/// </summary>
	public class C1LaunchPadSerializer : C1BaseSerializer<C1LaunchPad, C1LaunchPadItem, C1LaunchPad>
	{
		#region ** constructor

		/// <summary>
		/// Creates a new instance of the C1LaunchPadSerializer.
		/// </summary>
		/// <param name="obj">The object being serialized.</param>
		public C1LaunchPadSerializer(object obj)
			: base(obj)
		{
		}
		#endregion

		#region ** overrides

		/// <summary>
		/// Allows to add items to custom collections.
		/// </summary>
		/// <param name="collection">The collection instance.</param>
		/// <param name="item">The child item being deserialized.</param>
		/// <returns>Returns true if item has been added to the collection of
		/// an unknown type.</returns>
		protected override bool OnAddItem(object collection, object item)
		{
			// The specific launch pad collection is checked first, so items added to it go through
			// its Add, which sets the owner and skips nulls.
			if (collection is C1LaunchPadItemCollection)
			{
				(collection as C1LaunchPadItemCollection).Add((C1LaunchPadItem)item);
				return true;
			}
			// The page item list is a plain Collection, so added items get no owner.
			if (collection is Collection<C1LaunchPadItem>)
			{
				(collection as Collection<C1LaunchPadItem>).Add((C1LaunchPadItem)item);
				return true;
			}
			if (collection is Collection<C1LaunchPage>)
			{
				(collection as Collection<C1LaunchPage>).Add((C1LaunchPage)item);
				return true;
			} 

			// Other collection types fall back to the base serializer, which returns whether it
			// handled them.
			return base.OnAddItem(collection, item);
		}

		/// <summary>
		/// Allows to clear items of custom collections.
		/// </summary>
		/// <param name="collection">The collection instance.</param>
		/// <returns>Returns true if the collection of
		/// an unknown type has been cleared.</returns>
		protected override bool OnClearItems(object collection)
		{
			if (collection is C1LaunchPadItemCollection)
			{
				((C1LaunchPadItemCollection)collection).Clear();
				return true;
			}
			if (collection is Collection<C1LaunchPadItem>)
			{
				((Collection<C1LaunchPadItem>)collection).Clear();
				return true;
			}
			if (collection is Collection<C1LaunchPage>)
			{
				((Collection<C1LaunchPage>)collection).Clear();
				return true;
			}

			// As with adding, unknown collection types are left to the base serializer.
			return base.OnClearItems(collection);
		}
		#endregion
	}
}
