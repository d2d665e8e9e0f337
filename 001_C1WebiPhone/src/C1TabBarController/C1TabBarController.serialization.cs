/*
 * Adds items to and clears the item collections of a tab bar controller on behalf of the generic
 * base serializer. OnAddItem and OnClearItems each claim a collection by its type, act on it and
 * return true to report the call as handled. A collection of any other type goes to the base
 * implementation.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Security.Permissions;
using C1.Web.iPhone;
using C1.Web.iPhone.C1Calendar;


namespace C1.Web.iPhone.C1TabBarController
{
    /// <summary>
    /// Custom class which implements deserialisation of C1TabBarController.
    /// </summary>
    public class C1TabBarControllerSerializer : C1BaseSerializer<C1TabBarController, C1TabBarItem, C1TabBarController>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarControllerSerializer"/> class.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        public C1TabBarControllerSerializer(object obj)
            : base(obj)
        {
        }

        ///<exclude/>
        protected override bool OnAddItem(object collection, object item)
        {
            // Any collection derived from C1TabBarItemCollectionBase is taken here. The item is
            // cast to C1TabBarItemBase, so an item of another type throws InvalidCastException.
            if (collection is C1TabBarItemCollectionBase)
            {
                ((C1TabBarItemCollectionBase)collection).Add((C1TabBarItemBase)item);
                return true;
            }
            if (collection is C1TabBarItemCollection)
            {
                ((C1TabBarItemCollection)collection).Add((C1TabBarItem)item);
                return true;
            }
            // Collections of other types fall through to the base serializer, and its answer is
            // returned unchanged.
            return base.OnAddItem(collection, item);
        }

        ///<exclude/>
        protected override bool OnClearItems(object collection)
        {
            // Clear empties the whole tab bar collection before the method reports the call as
            // handled.
            if (collection is C1TabBarItemCollectionBase)
            {
                ((C1TabBarItemCollectionBase)collection).Clear();
                return true;
            }
            if (collection is C1TabBarItemCollection)
            {
                ((C1TabBarItemCollection)collection).Clear();
                return true;
            }
            return base.OnClearItems(collection);
        }
    }
}
