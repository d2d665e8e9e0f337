using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Tests.C1WebiPhone
{
    /// <summary>
    /// Runs ASP.NET in its own application domain over a temporary site whose requests for
    /// "&lt;PageType&gt;.test" are served by that page class of this assembly, so the controls go
    /// through the whole page life cycle of a GET and of a postback.
    /// </summary>
    public static class WebHost
    {
        private const string IPhone = "Mozilla/5.0 (iPhone; CPU iPhone OS 4_0 like Mac OS X) AppleWebKit/532.9 (KHTML, like Gecko) Version/4.0.5 Mobile/8A293 Safari/6531.22.7";
        private static AspNetHost _host;
        private static readonly object Lock = new object();

        private static AspNetHost Current
        {
            get
            {
                lock (Lock)
                {
                    if (_host == null)
                        _host = AspNetHost.Start("<configuration><system.web><compilation debug=\"true\" />"
                            + "<httpHandlers><add verb=\"*\" path=\"*.test\" type=\"Tests.C1WebiPhone.PageFactory, Tests\" /></httpHandlers>"
                            + "</system.web></configuration>");
                    return _host;
                }
            }
        }

        public static string Get(string page, string query = "")
        {
            int status;
            return Current.Process(page, query, null, IPhone, out status);
        }

        public static string Post(string page, IDictionary<string, string> fields)
        {
            int status;
            return Current.Process(page, "", AspNetHost.FormBody(fields), IPhone, out status);
        }

        /// <summary>The hidden fields of a page, by name, as a browser posts them back.</summary>
        public static Dictionary<string, string> HiddenFields(string html)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input type=\"hidden\"([^>]*)/>"))
            {
                string name = Regex.Match(input.Groups[1].Value, "name=\"([^\"]*)\"").Groups[1].Value;
                string value = Regex.Match(input.Groups[1].Value, "value=\"([^\"]*)\"").Groups[1].Value;
                fields[HttpUtility.HtmlDecode(name)] = HttpUtility.HtmlDecode(value);
            }
            return fields;
        }

        /// <summary>The events a test page logged while serving the request.</summary>
        public static string Log(string html)
        {
            return HttpUtility.HtmlDecode(Regex.Match(html, "<span id=\"log\">([^<]*)</span>").Groups[1].Value);
        }
    }

    public class PageFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            string name = Path.GetFileNameWithoutExtension(url);
            return (IHttpHandler)Activator.CreateInstance(typeof(PageFactory).Assembly.GetType("Tests.C1WebiPhone." + name, true));
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }

    /// <summary>
    /// A page with a head, a form and a ScriptManager; a test page adds its control in Build and
    /// writes what happened with Log, shown in the span "log".
    /// </summary>
    public abstract class TestPage : Page
    {
        private readonly Label _log = new Label();
        private readonly StringBuilder _text = new StringBuilder();

        protected TestPage()
        {
            AppRelativeVirtualPath = "~/" + GetType().Name + ".test";
        }

        protected abstract void Build(Control form);

        protected void Log(string text)
        {
            _text.Append(text).Append(';');
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            HtmlGenericControl html = new HtmlGenericControl("html");
            Controls.Add(html);
            html.Controls.Add(new HtmlHead());
            HtmlForm form = new HtmlForm();
            form.ID = "form1";
            html.Controls.Add(form);
            ScriptManager sm = new ScriptManager();
            sm.ID = "sm";
            form.Controls.Add(sm);
            Build(form);
            _log.ID = "log";
            _log.EnableViewState = false;
            form.Controls.Add(_log);
        }

        protected override void OnPreRenderComplete(EventArgs e)
        {
            base.OnPreRenderComplete(e);
            _log.Text = _text.ToString();
        }
    }
}
