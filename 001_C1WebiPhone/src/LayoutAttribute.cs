using System;

namespace C1.Web.iPhone
{
    /// <summary>
	/// Attribute marks the class and properties as involved in Layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class LayoutAttribute : System.Attribute
    {
        /// <summary>
        /// Defaults to all layout types when the internal constructor is used.
        /// </summary>
        private LayoutType _layoutTypes = LayoutType.All;

        /// <summary>
		/// Creates an instance of LayoutAttribute.
        /// </summary>
        internal LayoutAttribute()
        {
        }

        /// <summary>
		/// Creates an instance of LayoutAttribute specifying the <see cref="LayoutType"/> types.
        /// </summary>
        /// <param name="layoutTypes"></param>
		public LayoutAttribute(LayoutType layoutTypes)
        {
            this._layoutTypes = layoutTypes;
        }

        /// <summary>
		/// Type of <see cref="LayoutType"/>
        /// </summary>
        public LayoutType LayoutType
        {
            get { return this._layoutTypes; }
        }

    }

}
