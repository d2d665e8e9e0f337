/*
 * Builds the sheet's URL from the theme settings and the control's class name. It then adds a link
 * to the page header, or, when the page has no server-side header, a script that adds the link in
 * the browser.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using C1.Web.UI.Interfaces;

namespace C1.Web.UI
{
	/// <summary>
	/// Puts the style sheet of a control's visual style on its page, once per page:
	/// the embedded VisualStyles/style/ControlTypeName/styles.css, or the file of that name
	/// under VisualStylePath.
	/// </summary>
	internal static class C1ThemeHelper
	{
		/// <summary>
		/// There is only one embedded style; C1MultiPage takes it as its default.
		/// </summary>
		internal static readonly string[] EmbeddedVisualStyles = new string[] { "Default" };

		internal const string ResourcePrefix = "C1.Web.UI.Controls.C1Report.";

		public static void RegisterStyleSheet(Control control, IC1ThemeSupport theme)
		{
			Page page = control.Page;
			if (page == null || string.IsNullOrEmpty(theme.VisualStyle))
				return;

			string typeName = control.GetType().Name;
			// For example, style Default on a C1MultiPage gives the resource
			// C1.Web.UI.Controls.C1Report.VisualStyles.Default.C1MultiPage.styles.css. With files,
			// a VisualStylePath of "~/styles/" is trimmed and gives
			// ~/styles/Default/C1MultiPage/styles.css.
			string url = theme.UseEmbeddedVisualStyles
				? page.ClientScript.GetWebResourceUrl(typeof(C1ThemeHelper),
					ResourcePrefix + "VisualStyles." + theme.VisualStyle + "." + typeName + ".styles.css")
				: control.ResolveClientUrl((theme.VisualStylePath ?? "").TrimEnd('/') + "/" + theme.VisualStyle + "/" + typeName + "/styles.css");

			string key = "C1VisualStyle:" + url;
			// Page.Items lasts for one request, so several controls of one type add the sheet only
			// once.
			if (page.Items.Contains(key))
				return;
			page.Items[key] = true;

			if (page.Header != null)
			{
				HtmlLink link = new HtmlLink();
				link.Href = url;
				link.Attributes["rel"] = "stylesheet";
				link.Attributes["type"] = "text/css";
				page.Header.Controls.Add(link);
			}
			else
			{
				// The script is registered under the same key as the marker in Page.Items.
				page.ClientScript.RegisterClientScriptBlock(typeof(C1ThemeHelper), key,
					"(function(){var l=document.createElement('link');l.rel='stylesheet';l.href='" + url
					+ "';document.getElementsByTagName('head')[0].appendChild(l);})();", true);
			}
		}
	}
}
