using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone
{
    /// <summary>
    /// What the controls ask about the requesting device, paths and sizes, and the check of the
    /// page's controls' licences.
    /// </summary>
    public static class Common
    {
        private static string UserAgent
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context == null ? null : context.Request.UserAgent;
            }
        }

        private static bool UserAgentContains(string text)
        {
            string agent = UserAgent;
            return agent != null && agent.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// True when the requesting browser runs no script by its capabilities, so the controls
        /// render their plain links and query-string state instead of client behaviour.
        /// </summary>
        public static bool IsJavascriptDisabled
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context != null && context.Request.Browser.EcmaScriptVersion.Major < 1;
            }
        }

        public static bool IsIPhoneMode
        {
            get { return UserAgentContains("iPhone") || UserAgentContains("iPod") || UserAgentContains("iPad"); }
        }

        public static bool IsBlackBerryMode
        {
            get { return UserAgentContains("BlackBerry"); }
        }

        public static bool IsWebKitTransformsSupported
        {
            get { return UserAgentContains("AppleWebKit"); }
        }

        /// <summary>
        /// Maps an application URL to a file: through the request when there is one, through the
        /// designer's web application otherwise. Returns the URL unchanged when it can't be mapped.
        /// </summary>
        public static string ResolvePhysicalPath(Control control, string url)
        {
            if (string.IsNullOrEmpty(url))
                return url;
            int query = url.IndexOfAny(new char[] { '?', '#' });
            if (query >= 0)
                url = url.Substring(0, query);
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                try
                {
                    return context.Server.MapPath(url);
                }
                catch (HttpException)
                {
                    return url;
                }
            }
            IWebApplication app = control.Site == null ? null : (IWebApplication)control.Site.GetService(typeof(IWebApplication));
            if (app == null || app.RootProjectItem == null)
                return url;
            string relative = url.TrimStart('~').TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(app.RootProjectItem.PhysicalPath, relative);
        }

        public static int FindPixelWidthValue(Unit unit, CssStyleCollection style, int defaultValue)
        {
            return FindPixelValue(unit, style, "width", defaultValue);
        }

        public static int FindPixelHeightValue(Unit unit, CssStyleCollection style, int defaultValue)
        {
            return FindPixelValue(unit, style, "height", defaultValue);
        }

        /// <summary>
        /// A pixel unit wins, then a pixel value of the style, then the default.
        /// </summary>
        private static int FindPixelValue(Unit unit, CssStyleCollection style, string key, int defaultValue)
        {
            if (!unit.IsEmpty && unit.Type == UnitType.Pixel)
                return (int)unit.Value;
            string text = style == null ? null : style[key];
            if (!string.IsNullOrEmpty(text))
            {
                Unit styleUnit = Unit.Parse(text, CultureInfo.InvariantCulture);
                if (styleUnit.Type == UnitType.Pixel)
                    return (int)styleUnit.Value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Height of the area a page gets on the device (320x480): less the status bar, and in
        /// Safari less its bottom toolbar and, while shown, its URL bar.
        /// </summary>
        public static int GetDeviceClientAreaHeight(bool landscape, bool urlBarHidden, bool fullScreen)
        {
            int height = (landscape ? 320 : 480) - 20;
            if (!fullScreen)
            {
                height -= landscape ? 32 : 44;
                if (!urlBarHidden)
                    height -= 60;
            }
            return height;
        }

        /// <summary>
        /// Checks the licence of a page's control: a control without a valid licence puts, once
        /// per page, an evaluation notice at the end of the form.
        /// </summary>
        public static void ValidateLicense(Control control, Page page)
        {
            C1ThemeableControl themeable = control as C1ThemeableControl;
            if (page == null || themeable == null || themeable.IsLicensed)
                return;
            page.ClientScript.RegisterStartupScript(typeof(Common), "C1.Web.iPhone.LicenseNotice",
                "<div class=\"C1LicenseNotice\" style=\"font:11px sans-serif;color:#888;padding:2px\">"
                + "Evaluation version: no valid licence was found for the iPhone controls on this page.</div>", false);
        }

        public static void CurrentPageVerification(Control control, Page page)
        {
            ValidateLicense(control, page);
        }

        public static void FormatScript(Control control, Page page)
        {
            ValidateLicense(control, page);
        }

        public static void InitConfigurator(Control control, Page page)
        {
            ValidateLicense(control, page);
        }

        public static void ResolveUrls(Control control, Page page)
        {
            ValidateLicense(control, page);
        }

        public static void SetVisualStateForParentControl(Control control, Page page)
        {
            ValidateLicense(control, page);
        }

        public static void RegisterJQueryIfNeeded(Control control, Page page)
        {
            ValidateLicense(control, page);
        }
    }

    /// <summary>
    /// Writes, once per request, the script that scrolls the iPhone's URL bar away on load.
    /// </summary>
    public static class ScriptHelper
    {
        public static void RegisterIPhoneScript(HtmlTextWriter writer, bool isDesignMode)
        {
            HttpContext context = HttpContext.Current;
            if (isDesignMode || context == null || context.Items.Contains(typeof(ScriptHelper)))
                return;
            context.Items[typeof(ScriptHelper)] = true;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            writer.RenderBeginTag(HtmlTextWriterTag.Script);
            writer.Write("if(window.addEventListener){window.addEventListener('load',function(){setTimeout(function(){window.scrollTo(0,1);},0);},false);}");
            writer.RenderEndTag();
        }
    }

    /// <summary>
    /// Escapes the characters outside ASCII as numeric character references, so HTML passed to
    /// the client as a string keeps them whatever the response encoding.
    /// </summary>
    public static class UTFSupport
    {
        public static string EncodeString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] < 128)
                    sb.Append(text[i]);
                else if (char.IsHighSurrogate(text[i]) && i + 1 < text.Length)
                    sb.Append("&#").Append(char.ConvertToUtf32(text[i], text[++i])).Append(';');
                else
                    sb.Append("&#").Append((int)text[i]).Append(';');
            }
            return sb.ToString();
        }
    }
}
