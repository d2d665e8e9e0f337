/*
 * Resolves localized strings through one shared resource loader, which is created lazily on the
 * first lookup and reads the resource set in the assembly that defines the C1Menu type.
 */
using System.Text;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace C1.Web.UI.Controls.Localization
{
	internal class C1Localizer
	{
		static C1.Web.UI.Localization.C1ResourceLoader _loader;

		internal static string GetString(string key)
		{
			string val = Loader.GetString(key);
			return val;
		}

		internal static string GetString(string key, CultureInfo c)
		{
			string val = Loader.GetString(key, c);
			return val;
		}

		static C1.Web.UI.Localization.C1ResourceLoader Loader
		{
			get
			{
				// The loader is built once, and later calls reuse the cached instance.
				if (_loader == null)
				{
					_loader = new C1.Web.UI.Localization.C1ResourceLoader("C1.Web.UI.Controls.Localization.Resources.C1Controls", Assembly.GetAssembly(typeof(C1.Web.UI.Controls.C1Menu.C1Menu)));
				}
				return _loader;
			}
		}
	}
}
