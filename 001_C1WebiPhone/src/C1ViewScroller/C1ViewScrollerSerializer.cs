using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace C1.Web.iPhone.C1ViewScroller
{
    /// <summary>
    /// Serializes and deserializes the <see cref="C1.Web.iPhone.C1ViewScroller.C1ViewScroller"/> control's properties.
    /// </summary>
    public class C1ViewScrollerSerializer : C1BaseSerializer<C1ViewScroller, C1ScrollerItem, C1ViewScroller>
    {
        /// <summary>
        /// Initializes a new instance of the class <see cref="C1.Web.iPhone.C1ViewScroller.C1ViewScrollerSerializer"/>.
        /// </summary>
        /// <param name="obj">The control to serialize.</param>
        public C1ViewScrollerSerializer(object obj)
            : base(obj)
        {

        }

        /// <summary>
        /// Adds an item to a collection.
        /// </summary>
        protected override bool OnAddItem(object collection, object item)
        {
            // Scroller items are added straight to the control's own collection; any other
            // collection type goes to the base serializer.
            if (collection is C1ScrollerItemsCollection)
            {
                ((C1ScrollerItemsCollection)collection).Add((C1ScrollerItem)item);
                return true;
            }
            return base.OnAddItem(collection, item);
        }


        /// <summary>
        /// Clears a collection.
        /// </summary>
        protected override bool OnClearItems(object collection)
        {
            // Clearing the item collection removes all existing items; other collection types are
            // handled by the base.
            if (collection is C1ScrollerItemsCollection)
            {
                ((C1ScrollerItemsCollection)collection).Clear();
                return true;
            }
            return base.OnClearItems(collection);
        }
    }
}
