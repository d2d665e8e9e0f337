using System;
using System.ComponentModel;

namespace C1.Util.Localization
{
	/// <summary>
	/// Specifies the name of the category in which to group the property or event when displayed in a System.Windows.Forms.PropertyGrid control set to Categorized mode.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1CategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// Initializes a new instance of the C1CategoryAttribute class.
		/// </summary>
		/// <param name="name">
		/// The category name.
		/// </param>
		public C1CategoryAttribute(string name) : base(name) { }

		/// <summary>
		/// Looks up the localized name of the specified category.
		/// </summary>
		/// <param name="value">The identifer for the category name to look up.</param>
		/// <returns>
		/// The localized name of the category, or a null reference (Nothing in Visual Basic) if a localized name does not exist.
		/// </returns>
		protected override string GetLocalizedString(string value)
		{
			// A missing localized name falls back to the identifier itself, so the category never
			// becomes null.
			string s = C1Localizer.GetStringCategory(value);
			if (s == null) return value;
			else return s;
		}
	}
}
