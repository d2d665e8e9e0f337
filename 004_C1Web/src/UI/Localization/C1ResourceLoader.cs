using System.Globalization;
using System.Reflection;
using System.Resources;

namespace C1.Web.UI.Localization
{
	/// <summary>
	/// Reads localized strings from a resource of an assembly; a missing key gives the key itself.
	/// </summary>
	public class C1ResourceLoader
	{
		private ResourceManager _manager;

		public C1ResourceLoader(string baseName, Assembly assembly)
		{
			_manager = new ResourceManager(baseName, assembly);
		}

		public string GetString(string key)
		{
			return GetString(key, CultureInfo.CurrentUICulture);
		}

		public string GetString(string key, CultureInfo culture)
		{
			string s = _manager.GetString(key, culture);
			return s ?? key;
		}
	}
}
