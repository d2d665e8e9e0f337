using System;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Provides data for the <see cref="C1NavigationListItem.PropertyChanged"/> event.
	/// </summary>
	public class C1ItemPropertyChangedEventArgs : EventArgs
	{
        private readonly C1NavigationListItem _item;
        private readonly string _propertyName;
        /// <summary>
        /// The new value is stored as given when the event is created; whether it is copied depends
        /// on what the caller passed in.
        /// </summary>
        private object _newValue;

		/// <summary>
		/// Initialize a new instance of <div>C1ItemPropertyChangedEventArgs</div> class.
		/// </summary>
		/// <param name="item">Reference to the item that property has changed.</param>
		/// <param name="propertyName">Name of the property that has changed.</param>
		/// <param name="newValue">New value for the property that has changed.</param>
        public C1ItemPropertyChangedEventArgs(C1NavigationListItem item, string propertyName, object newValue)
		{
			this._item = item;
			this._propertyName = propertyName;
			this._newValue = newValue;
        }

		/// <summary>
		/// Reference to the item that changed.
		/// </summary>
        public C1NavigationListItem Item { get { return this._item; } }
		
		/// <summary>
		/// Name of the property that changed.
		/// </summary>
        public string PropertyName { get { return this._propertyName; } }
		
		/// <summary>
		/// New value for the property that changed.
		/// </summary>
        public object NewValue { get { return this._newValue; } }
	}
}
