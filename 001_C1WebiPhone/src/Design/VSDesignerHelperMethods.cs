using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Web.UI;
using System.Web.UI.Design;

namespace C1.Web.iPhone.Design
{
	/// <summary>
	/// Helpers the designers and type editors use to reach the page being designed and the
	/// development environment that shows it.
	/// </summary>
	internal static class VSDesignerHelperMethods
	{
		/// <summary>
		/// Renders the designer's control through the control's own design-mode rendering.
		/// </summary>
		internal static string GetDesignTimeHtml(ControlDesigner designer)
		{
			StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
			using (HtmlTextWriter writer = new HtmlTextWriter(sw))
			{
				((Control)designer.Component).RenderControl(writer);
			}
			return sw.ToString();
		}

		/// <summary>
		/// Gets the script blocks of the page that holds the designer's control, or null when the
		/// control is not on a designed page.
		/// </summary>
		internal static ClientScriptItemCollection GetClientScriptsInDocument(ControlDesigner designer)
		{
			WebFormsRootDesigner root = GetRootDesigner(designer);
			return root != null ? root.GetClientScriptsInDocument() : null;
		}

		/// <summary>
		/// Adds a JavaScript block holding the given code to the page that holds the designer's control.
		/// </summary>
		internal static void AddScriptBlockToDocument(ControlDesigner designer, string code)
		{
			WebFormsRootDesigner root = GetRootDesigner(designer);
			if (root != null)
			{
				root.AddClientScriptToDocument(new ClientScriptItem(code, null, "javascript", "text/javascript", null));
			}
		}

		/// <summary>
		/// Switches the development environment to the page's markup and selects the placeholder
		/// comment inside the named function, so the user can type its body at once.
		/// </summary>
		internal static void SwitchToHtmlViewAndSelectFunction(IServiceProvider provider, string functionName, string innerComment)
		{
			EnvDTE.DTE dte = provider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
			if (dte == null || dte.ActiveDocument == null)
				return;

			dte.ExecuteCommand("View.ViewMarkup", string.Empty);
			EnvDTE.TextSelection selection = (EnvDTE.TextSelection)dte.ActiveDocument.Selection;
			selection.StartOfDocument(false);
			if (!selection.FindText("function " + functionName + "(", (int)EnvDTE.vsFindOptions.vsFindOptionsMatchCase))
				return;

			// The comment spans several lines: find its first line, then extend to its last.
			string[] lines = innerComment.Replace("\r", string.Empty).Split('\n');
			if (selection.FindText(lines[0].Trim(), (int)EnvDTE.vsFindOptions.vsFindOptionsMatchCase))
			{
				selection.StartOfLine(EnvDTE.vsStartOfLineOptions.vsStartOfLineOptionsFirstColumn, false);
				selection.LineDown(true, lines.Length - 1);
				selection.EndOfLine(true);
			}
		}

		/// <summary>
		/// The root designer of the page that holds the designer's control.
		/// </summary>
		private static WebFormsRootDesigner GetRootDesigner(ControlDesigner designer)
		{
			ISite site = designer != null && designer.Component != null ? designer.Component.Site : null;
			IDesignerHost host = site != null ? (IDesignerHost)site.GetService(typeof(IDesignerHost)) : null;
			if (host == null || host.RootComponent == null)
				return null;
			return host.GetDesigner(host.RootComponent) as WebFormsRootDesigner;
		}
	}
}
