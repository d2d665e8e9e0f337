using System;
using System.ComponentModel;

namespace C1.Util.Localization
{
	/// <summary>
	/// Specifies a description for a property or event.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1DescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		private string _key;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:C1.Util.Localization.C1DescriptionAttribute"/> class.
		/// </summary>
		/// <param name="key">The localization string id.</param>
		public C1DescriptionAttribute(string key)
		{
			// The key also serves as the fallback description until a localized string is found.
			_key = key;
			DescriptionValue = key;
		}

		/// <summary>
		/// Initializes a new instance of the C1DescriptionAttribute class.
		/// </summary>
		/// <param name="key">The localization string id.</param>
		/// <param name="description">Used when localization is unavailable.</param>
		public C1DescriptionAttribute(string key, string description)
		{
			_key = key;
			DescriptionValue = description;
		}

		/// <summary>
		/// Specifies the description of a property or event.
		/// </summary>
		public override string Description
		{
			get
			{
				// The lookup runs only on the first read. _key is cleared afterwards, so later
				// reads return the cached value, and a failed lookup keeps the fallback text.
				if (_key != null)
				{
					string s = C1Localizer.GetStringDescription(_key);
					if (s != null)
					{
						DescriptionValue = s;
					}
					_key = null;
				}
				return base.Description;
			}
		}
	}
}
