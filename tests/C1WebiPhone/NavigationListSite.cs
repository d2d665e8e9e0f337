/*
 * Runs an in-process ASP.NET application on a temporary folder, with a configuration that
 * registers the "nl" tag prefix for the navigation list controls. Tests write page markup into the
 * folder, request pages with a chosen User-Agent, and post forms back. PostBack scrapes the input
 * fields out of a previous response, lets the test change them, and sends them as the form body.
 * Dispose unloads the application before deleting its folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Tests.C1WebiPhone
{
    /// <summary>
    /// An ASP.NET application in a temporary folder, run in this process: pages are written as
    /// markup and requested as a browser would request them.
    /// </summary>
    public sealed class NavigationListSite : IDisposable
    {
        /// <summary>
        /// The default User-Agent sent with every request.
        /// </summary>
        public const string ScriptBrowser = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)";
        private readonly string _dir;
        private readonly AspNetHost _host;

        public NavigationListSite()
        {
            // customErrors Off puts error details in responses, and clientIDMode AutoID fixes how
            // the client IDs of controls are generated.
            _host = AspNetHost.Start("<configuration><system.web><compilation debug=\"true\" /><customErrors mode=\"Off\" />"
                + "<pages clientIDMode=\"AutoID\"><controls><add tagPrefix=\"nl\" namespace=\"C1.Web.iPhone.C1NavigationList\" assembly=\"C1.Web.iPhone.3\" /></controls></pages>"
                + "</system.web></configuration>");
            _dir = _host.Folder;
        }

        /// <summary>
        /// Writes a page: a form with a ScriptManager around the body, and a Label "Log" after it.
        /// </summary>
        public void WritePage(string name, string script, string body)
        {
            // EnableViewState is off on Log, so after a postback it shows only what the current
            // request wrote.
            Write(name, "<%@ Page Language=\"C#\" %><%@ Import Namespace=\"C1.Web.iPhone.C1NavigationList\" %><script runat=\"server\">" + script + "</script>"
                + "<html><head runat=\"server\"><title>t</title></head><body><form id=\"form1\" runat=\"server\">"
                + "<asp:ScriptManager ID=\"SM\" runat=\"server\" />" + body + "<asp:Label ID=\"Log\" runat=\"server\" EnableViewState=\"false\" />"
                + "</form></body></html>");
        }

        public void Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(_dir, name), text);
        }

        public string Get(string page, string query = "", string userAgent = ScriptBrowser)
        {
            int status;
            // The status code is discarded; only the response body is returned.
            return _host.Process(page, query, null, userAgent, out status);
        }

        /// <summary>
        /// Posts the form of a page back with all its inputs, changed as given.
        /// </summary>
        public string PostBack(string page, string html, Action<Dictionary<string, string>> change, string userAgent = ScriptBrowser)
        {
            Dictionary<string, string> fields = Fields(html);
            // The callback may change, add or remove fields before they are posted.
            change(fields);
            int status;
            return _host.Process(page, "", AspNetHost.FormBody(fields), userAgent, out status);
        }

        public static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Only double-quoted name and value attributes are read. An input without a name is
            // skipped, a missing value becomes "", and a repeated name keeps its last value. For
            // example, name="a&amp;b" value="1" gives "a&b" -> "1".
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                Match name = Regex.Match(input.Value, "name=\"([^\"]*)\"");
                Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                if (name.Success)
                    fields[WebUtility.HtmlDecode(name.Groups[1].Value)] = value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : "";
            }
            return fields;
        }

        public static string Log(string html)
        {
            // Returns "" when no Log span is found. The lazy match stops at the first "</span>"
            // and does not cross line breaks.
            return Regex.Match(html, "<span id=\"Log\">(.*?)</span>").Groups[1].Value;
        }

        public void Dispose()
        {
            _host.Unload();
            // A folder that cannot be deleted is left behind instead of failing the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }
}
