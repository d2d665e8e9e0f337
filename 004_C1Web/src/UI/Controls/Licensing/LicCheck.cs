/*
 * Writes licensing output for controls: an unlicensed control's first page load gets a script
 * block raising a localized evaluation alert, and outside design mode the assembly name and
 * version go into an HTML comment.
 */
using System.Web.UI;
using System;
using System.Reflection;
using C1.Web.UI.Controls.Localization;

namespace C1.Web.UI.Controls.Licensing
{
    internal class LicCheck
    {
        #region static members

        internal static void OnPreRenderCheckLicense(bool isProductLicensed, Page page, Control control)
        {
            // Postbacks and callbacks are skipped, so the alert appears only on an initial load.
            if (!page.IsPostBack && !page.IsCallback && !isProductLicensed)
            {
				page.ClientScript.RegisterClientScriptBlock(control.GetType(), "Beta" + control.ClientID, GetEvalMessageAlertCode(control.ID), true);
            }
        }

        internal static string GetEvalMessageAlertCode(string id)
        {
            string evalMessage = string.Format(C1Localizer.GetString("Licensing.Eval"), id);
            return "/*c1eval*>*/alert(\"" + evalMessage + "\");/*<*c1eval*/";
        }

        internal static void RenderLicenseWebComment(HtmlTextWriter writer, bool isDesignMode)
        {
            // if not design time - output product & version
            if (!isDesignMode)
            {
                string s = string.Empty;
                try
                {
                    // get assembly's info:
                    string[] a = Assembly.GetExecutingAssembly().FullName.Split(",=".ToCharArray());
                    s = "<!-- " + a[0] + ", " + a[2] + "  http://www.vendor-site.example/ -->";
                }
                catch { s = "<!-- http://www.vendor-site.example/ -->"; }
                writer.Write(s);
            }
            // The line break is written in design mode too.
            writer.WriteLine();
        }

        #endregion
    }
}
