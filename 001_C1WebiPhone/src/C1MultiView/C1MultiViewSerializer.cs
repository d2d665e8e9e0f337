using System.Web.UI;
using C1.Web.iPhone;

namespace C1.Web.iPhone.C1MultiView
{
    /// <summary>
    /// Serializes <see cref="C1MultiView"/> control to C# or VB code.
    /// </summary>
    public class C1MultiViewSerializer : C1BaseSerializer<C1MultiView, C1View, C1MultiView>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="C1MultiViewSerializer"/> class.
        /// </summary>
        /// <param name="obj"></param>
        public C1MultiViewSerializer(object obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Called when item is added to collection.
        /// </summary>
        /// <param name="collection">Parent collection from design time.</param>
        /// <param name="item">Item to add.</param>
        /// <returns>True if item is added success.</returns>
        protected override bool OnAddItem(object collection, object item)
        {
            // Goes through C1ViewCollection.Add so the type check and the owner assignment also
            // apply to items added at design time.
            if (collection is C1ViewCollection)
            {
                ((C1ViewCollection)collection).Add((C1View)item);
                return true;
            }

            return base.OnAddItem(collection, item);
        }

        /// <summary>
        /// Clears all the items in the collection.
        /// </summary>
        /// <param name="collection">Parent collection from design time.</param>
        /// <returns>True if the items are cleared.</returns>
        protected override bool OnClearItems(object collection)
        {
            // Goes through the collection's Clear so SelectedIndex is reset to -1 along with the
            // items.
            if (collection is C1ViewCollection)
            {
                ((C1ViewCollection)collection).Clear();
                return true;
            }
            return base.OnClearItems(collection);
        }

    }
}
