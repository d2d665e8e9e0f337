using System;
using System.ComponentModel;
using System.Globalization;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Converts the Depth of an item binding between its number and its text in markup; an empty
	/// text is -1, the binding for every depth.
	/// </summary>
	public class TreeNodeBindingDepthConverter : Int32Converter
	{
		/// <summary>
		/// Converts a text to a depth.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null && text.Trim().Length == 0)
				return -1;
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts a depth to its text; -1 is the empty text.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is int && (int)value == -1)
				return string.Empty;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
