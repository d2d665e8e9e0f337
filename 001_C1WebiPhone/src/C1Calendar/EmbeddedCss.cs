using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;

namespace C1.Web.iPhone.C1Calendar
{
    /// <summary>
    /// Gives the CSS of one calendar that no visual style can carry, because it follows the
    /// control's own properties.
    /// </summary>
    internal delegate string EmbeddedCssUpdater(Control control);

    /// <summary>
    /// The CSS that calendars write into the page beside their visual style. In OnPreRender each
    /// calendar adds its rules to the request (UpdateCss); the next calendar that renders writes
    /// the rules gathered so far in a style element before its own element (RenderCss).
    /// </summary>
    internal static class EmbeddedCss
    {
        private const string ItemsKey = "C1.Web.iPhone.C1Calendar.EmbeddedCss";

        /// <summary>
        /// The day cells share the width of a row: DayColumns days to a row.
        /// </summary>
        internal static string DayColumnsCss(Control control)
        {
            C1Calendar calendar = (C1Calendar)control;
            string width = (100.0 / calendar.DayColumns).ToString("0.##", CultureInfo.InvariantCulture);
            return "#" + calendar.ClientID + " .Day,#" + calendar.ClientID + " .WeekDay{width:" + width + "%}";
        }

        internal static void UpdateCss(EmbeddedCssUpdater updater, Page page, Control control)
        {
            if (page == null || HttpContext.Current == null)
                return;
            StringBuilder css = HttpContext.Current.Items[ItemsKey] as StringBuilder;
            if (css == null)
            {
                css = new StringBuilder();
                HttpContext.Current.Items[ItemsKey] = css;
            }
            css.Append(updater(control));
        }

        /// <summary>
        /// At design time there is no request and nothing was gathered, so nothing is written.
        /// </summary>
        internal static void RenderCss(HtmlTextWriter writer, bool designMode)
        {
            if (designMode || HttpContext.Current == null)
                return;
            StringBuilder css = HttpContext.Current.Items[ItemsKey] as StringBuilder;
            if (css == null || css.Length == 0)
                return;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
            writer.RenderBeginTag(HtmlTextWriterTag.Style);
            writer.Write(css.ToString());
            writer.RenderEndTag();
            css.Length = 0;
        }
    }
}
