using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Brings a control's visual style to the page: the embedded style sheet
    /// (ResourceNameFormat with the control, the style and "styles.css") when
    /// UseEmbeddedVisualStyles is set and the style is embedded, else
    /// &lt;VisualStylePath&gt;/&lt;style&gt;/&lt;ControlTypeName&gt;/styles.css.
    /// </summary>
    public class C1ThemeHelper
    {
        private const string StyleSheetFile = "styles.css";
        private readonly Control _control;
        private readonly IC1ThemeSupport _theme;

        public C1ThemeHelper(Control control)
        {
            _control = control;
            _theme = (IC1ThemeSupport)control;
        }

        /// <summary>
        /// The name of the control's folder in the style layout: the first type, from the
        /// control's own up, that is named like its namespace (C1.Web.iPhone.C1Button.C1Button),
        /// so that derived controls share the style of the control they extend.
        /// </summary>
        public string ControlTypeName
        {
            get
            {
                for (Type t = _control.GetType(); t != null && t != typeof(C1ThemeableControl); t = t.BaseType)
                {
                    if (t.Namespace != null && t.Namespace.EndsWith("." + t.Name))
                        return t.Name;
                }
                return _control.GetType().Name;
            }
        }

        private bool IsEmbedded
        {
            get
            {
                return _theme.UseEmbeddedVisualStyles
                    && Array.IndexOf(_theme.EmbeddedVisualStyles, _theme.VisualStyle) >= 0;
            }
        }

        public string EmbeddedResourceName
        {
            get { return string.Format(_theme.ResourceNameFormatInternal, ControlTypeName, _theme.VisualStyle, StyleSheetFile); }
        }

        public string ExternalStyleSheetUrl
        {
            get { return _theme.VisualStylePath.TrimEnd('/') + "/" + _theme.VisualStyle + "/" + ControlTypeName + "/" + StyleSheetFile; }
        }

        public void RegisterRunTimeVisualStyle()
        {
            Page page = _control.Page;
            if (page == null)
                return;
            string url = IsEmbedded
                ? page.ClientScript.GetWebResourceUrl(typeof(C1ThemeHelper), EmbeddedResourceName)
                : _control.ResolveUrl(ExternalStyleSheetUrl);
            RegisterRunTimeStyleSheet(url, ControlTypeName + "." + _theme.VisualStyle + ".F");
        }

        /// <summary>
        /// Adds a link to the style sheet once per key, with the key as its id: into the page header
        /// where there is one, otherwise at the top of the form.
        /// </summary>
        public void RegisterRunTimeStyleSheet(string url, string key)
        {
            Page page = _control.Page;
            if (page == null)
                return;
            string itemKey = "C1.Web.iPhone.StyleSheet." + key;
            if (page.Items.Contains(itemKey))
                return;
            page.Items[itemKey] = url;
            if (page.Header != null)
            {
                HtmlLink link = new HtmlLink();
                link.Href = url;
                link.Attributes["id"] = key;
                link.Attributes["rel"] = "stylesheet";
                link.Attributes["type"] = "text/css";
                page.Header.Controls.Add(link);
            }
            else
            {
                page.ClientScript.RegisterClientScriptBlock(typeof(C1ThemeHelper), itemKey,
                    "<link id=\"" + System.Web.HttpUtility.HtmlAttributeEncode(key) + "\" rel=\"stylesheet\" type=\"text/css\" href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(url) + "\" />", false);
            }
        }

        /// <summary>
        /// The designer loads no registered style sheets, so there the style's text is written
        /// inline; while a request is served, nothing is written.
        /// </summary>
        public void RenderDesignTimeVisualStyle(HtmlTextWriter writer)
        {
            if (System.Web.HttpContext.Current != null && (_control.Site == null || !_control.Site.DesignMode))
                return;
            string css = null;
            if (IsEmbedded)
            {
                Stream stream = typeof(C1ThemeHelper).Assembly.GetManifestResourceStream(EmbeddedResourceName);
                if (stream != null)
                {
                    using (StreamReader reader = new StreamReader(stream))
                        css = reader.ReadToEnd();
                }
            }
            else
            {
                string path = Common.ResolvePhysicalPath(_control, ExternalStyleSheetUrl);
                if (path != null && File.Exists(path))
                    css = File.ReadAllText(path);
            }
            if (css == null)
                return;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
            writer.RenderBeginTag(HtmlTextWriterTag.Style);
            writer.Write(css);
            writer.RenderEndTag();
        }
    }
}
