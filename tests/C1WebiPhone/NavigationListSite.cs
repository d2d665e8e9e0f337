using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace Tests.C1WebiPhone
{
    /// <summary>
    /// An ASP.NET application in a temporary folder, run in this process: pages are written as
    /// markup and requested as a browser would request them.
    /// </summary>
    public sealed class NavigationListSite : IDisposable
    {
        public const string ScriptBrowser = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)";
        private readonly string _dir;
        private readonly PageHost _host;

        public NavigationListSite()
        {
            _dir = Path.Combine(Path.GetTempPath(), "navlist-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(_dir, "bin"));
            foreach (string assembly in new[] { typeof(C1.Web.iPhone.C1NavigationList.C1NavigationList).Assembly.Location, typeof(PageHost).Assembly.Location })
                File.Copy(assembly, Path.Combine(_dir, "bin", Path.GetFileName(assembly)));
            Write("web.config", "<configuration><system.web><compilation debug=\"true\" /><customErrors mode=\"Off\" />"
                + "<pages clientIDMode=\"AutoID\"><controls><add tagPrefix=\"nl\" namespace=\"C1.Web.iPhone.C1NavigationList\" assembly=\"C1.Web.iPhone.3\" /></controls></pages>"
                + "</system.web></configuration>");
            _host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", _dir);
        }

        /// <summary>
        /// Writes a page: a form with a ScriptManager around the body, and a Label "Log" after it.
        /// </summary>
        public void WritePage(string name, string script, string body)
        {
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
            return _host.Process(page, query, null, userAgent);
        }

        /// <summary>
        /// Posts the form of a page back with all its inputs, changed as given.
        /// </summary>
        public string PostBack(string page, string html, Action<Dictionary<string, string>> change, string userAgent = ScriptBrowser)
        {
            Dictionary<string, string> fields = Fields(html);
            change(fields);
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
                body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(field.Key)).Append('=').Append(HttpUtility.UrlEncode(field.Value));
            return _host.Process(page, "", body.ToString(), userAgent);
        }

        public static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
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
            return Regex.Match(html, "<span id=\"Log\">(.*?)</span>").Groups[1].Value;
        }

        public void Dispose()
        {
            _host.Unload();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Runs requests inside the ASP.NET application's domain.
    /// </summary>
    public class PageHost : MarshalByRefObject
    {
        public string Process(string page, string query, string body, string userAgent)
        {
            StringWriter output = new StringWriter();
            HttpRuntime.ProcessRequest(new Request(page, query, output, body, userAgent));
            return output.ToString();
        }

        public void Unload()
        {
            HttpRuntime.UnloadAppDomain();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private sealed class Request : SimpleWorkerRequest
        {
            private readonly byte[] _body;
            private readonly string _userAgent;

            public Request(string page, string query, TextWriter output, string body, string userAgent)
                : base(page, query, output)
            {
                _body = body == null ? null : Encoding.UTF8.GetBytes(body);
                _userAgent = userAgent;
            }

            public override string GetHttpVerbName() { return _body == null ? "GET" : "POST"; }
            public override byte[] GetPreloadedEntityBody() { return _body; }
            public override int GetPreloadedEntityBodyLength() { return _body == null ? 0 : _body.Length; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderUserAgent)
                    return _userAgent;
                if (_body != null && index == HeaderContentType)
                    return "application/x-www-form-urlencoded";
                if (_body != null && index == HeaderContentLength)
                    return _body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
        }
    }
}
