/*
 * Sends add and clear requests to the picker view's two collection types, so C1Picker and
 * C1PickerItem objects go through those collections' own Add and Clear methods; any other
 * collection falls back to the base serializer.
 */
using System;

namespace C1.Web.iPhone.C1PickerView
{
	public class C1PickerViewSerializer:C1BaseSerializer<C1PickerView,C1PickerItem,C1PickerView>
	{
		public C1PickerViewSerializer(Object obj) :base(obj){}


        /// <summary>
        /// Returns true when it handled the item itself; a null item is skipped by Add but still
        /// reports true.
        /// </summary>
        protected override bool OnAddItem(object collection, object item)
        {
            if (collection is C1PickerCollection)
            {
                ((C1PickerCollection)collection).Add((C1Picker)item);
                return true;
            }
            else if (collection is C1PickerItemCollection)
            {
                ((C1PickerItemCollection)collection).Add((C1PickerItem)item);
                return true;
            }
            else
                return base.OnAddItem(collection, item);
        }

        
        /// <summary>
        /// Clear runs ClearItems, so handlers of the collection's Cleared event are notified.
        /// </summary>
        protected override bool OnClearItems(object collection)
        {
            if (collection is C1PickerCollection)
            {
                ((C1PickerCollection)collection).Clear();
                return true;
            }
            else if (collection is C1PickerItemCollection)
            {
                ((C1PickerItemCollection)collection).Clear();
                return true;
            }
            else
                return base.OnClearItems(collection);
        }
	}
}
