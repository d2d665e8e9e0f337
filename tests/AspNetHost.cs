using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Tests
{
    /// <summary>
    /// ASP.NET run in an application domain of its own over a temporary site folder that holds
    /// this test run's assemblies in its bin: requests are served as a web server serves them.
    /// </summary>
    public class AspNetHost : MarshalByRefObject
    {
        /// <summary>
        /// Makes the site folder, with the web.config given (none when null), and starts ASP.NET on it.
        /// </summary>
        public static AspNetHost Start(string webConfig)
        {
            string dir = Path.Combine(Path.GetTempPath(), "aspnet-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            string from = Path.GetDirectoryName(new Uri(typeof(AspNetHost).Assembly.CodeBase).LocalPath);
            foreach (string dll in Directory.GetFiles(from, "*.dll"))
                File.Copy(dll, Path.Combine(dir, "bin", Path.GetFileName(dll)));
            if (webConfig != null)
                File.WriteAllText(Path.Combine(dir, "web.config"), webConfig);
            return (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", dir);
        }

        /// <summary>The posted body of a form with these fields.</summary>
        public static string FormBody(IDictionary<string, string> fields)
        {
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
                body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(field.Key)).Append('=').Append(HttpUtility.UrlEncode(field.Value));
            return body.ToString();
        }

        /// <summary>The site folder.</summary>
        public string Folder
        {
            get { return HttpRuntime.AppDomainAppPath; }
        }

        /// <summary>
        /// The text of the answer to a GET of the page, or a POST of the body when it is not null;
        /// the user agent header is left out when null.
        /// </summary>
        public string Process(string page, string query, string body, string userAgent, out int status)
        {
            StringWriter output = new StringWriter();
            Request request = new Request(page, query, body, userAgent, output);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne(30000);
            status = request.Status;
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

        private class Request : SimpleWorkerRequest
        {
            private readonly byte[] _body;
            private readonly string _userAgent;
            public int Status = 200;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public Request(string page, string query, string body, string userAgent, TextWriter output)
                : base(page.TrimStart('/'), query, output)
            {
                _body = body == null ? null : Encoding.UTF8.GetBytes(body);
                _userAgent = userAgent;
            }

            public override string GetFilePath()
            {
                return GetUriPath();
            }

            public override string GetPathInfo()
            {
                return "";
            }

            public override string GetHttpVerbName()
            {
                return _body == null ? "GET" : "POST";
            }

            public override string GetKnownRequestHeader(int index)
            {
                if (_userAgent != null && index == HeaderUserAgent)
                    return _userAgent;
                if (_body != null && index == HeaderContentType)
                    return "application/x-www-form-urlencoded";
                if (_body != null && index == HeaderContentLength)
                    return _body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return _body;
            }

            public override int GetPreloadedEntityBodyLength()
            {
                return _body == null ? 0 : _body.Length;
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                return true;
            }

            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                byte[] data = File.ReadAllBytes(filename);
                SendResponseFromMemory(data, (int)(length < 0 ? data.Length - offset : length));
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
                base.SendStatus(statusCode, statusDescription);
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Done.Set();
            }
        }
    }
}
