using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.Design;

namespace C1.Web.UI.Utils
{
	internal static class Common
	{
		/// <summary>
		/// Maps a virtual path ("~/a/b.xml") of the control's web application to a physical path:
		/// at design time through the IDE's IWebApplication service, at run time through the
		/// hosting environment. A rooted physical path is returned as it is; a folder path keeps
		/// its trailing separator.
		/// </summary>
		public static string ResolvePhysicalPath(Control control, string path)
		{
			if (string.IsNullOrEmpty(path) || !path.StartsWith("~") && Path.IsPathRooted(path))
				return path;

			IWebApplication webApp = control.Site == null ? null
				: (IWebApplication)control.Site.GetService(typeof(IWebApplication));
			if (webApp != null)
			{
				string root = webApp.RootProjectItem.PhysicalPath;
				string rel = path.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar);
				return Path.Combine(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, rel);
			}

			if (!path.StartsWith("~") && control.TemplateSourceDirectory != null)
				path = VirtualPathUtility.Combine(VirtualPathUtility.AppendTrailingSlash(control.TemplateSourceDirectory), path);
			if (HttpContext.Current != null)
				return HttpContext.Current.Server.MapPath(path);
			return HostingEnvironment.MapPath(path);
		}
	}
}
