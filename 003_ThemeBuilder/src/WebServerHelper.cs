/*
 * Starts the preview server on first use and returns its URL; later calls return the same URL
 * until StopWebServer runs. It picks two free ports and writes an nginx configuration into a
 * temporary folder named after the current process. It then starts the Mono FastCGI host, then
 * nginx, and waits for both to listen. StopWebServer ends both processes, deletes the folder and
 * clears the URL, so the next start builds everything again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ThemeBuilder
{
    /// <summary>
    /// Serves the preview pages (FoxyVSDHelper.PagesPath) on this machine's loopback address at
    /// http://host:port/ThemeBuilder: Mono's ASP.NET host fastcgi-mono-server4 runs the pages,
    /// and nginx takes the HTTP requests and hands them to it. Both run until StopWebServer.
    /// </summary>
    internal static class WebServerHelper
    {
        /// <summary>
        /// This machine's loopback address: the pages are served to this machine only.
        /// </summary>
        private static readonly string Host = IPAddress.Loopback.ToString();
        private static Process _aspNetHost;
        private static Process _httpServer;
        private static Uri _url;
        private static string _httpServerArguments;
        private static string _serverDir;

        internal static Uri StartWebServer()
        {
            // The stored URL also serves as the started flag.
            if (_url != null)
                return _url;

            string pages = Path.GetFullPath(FoxyVSDHelper.PagesPath);
            Directory.CreateDirectory(pages);
            // The folder name includes the process id, so two running instances do not share
            // nginx's pid file or temp folders.
            string serverDir = _serverDir = Path.Combine(Path.GetTempPath(), "ThemeBuilder-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(serverDir);
            int httpPort = FreePort();
            // Each port comes from binding port 0 on loopback; it is released again before the
            // servers bind it.
            int fastCgiPort = FreePort();

            StringBuilder conf = new StringBuilder();
            // nginx stays in the foreground, so the started process is nginx itself and
            // StopWebServer can wait for it.
            conf.AppendLine("daemon off;");
            // The pid file, error log and temp paths all go into the per-process folder instead of
            // nginx's default locations.
            conf.AppendFormat("pid {0}/nginx.pid;\n", serverDir);
            conf.AppendFormat("error_log {0}/error.log;\n", serverDir);
            conf.AppendLine("events {}");
            conf.AppendLine("http {");
            conf.AppendLine("  access_log off;");
            foreach (string temp in new string[] { "client_body", "fastcgi", "proxy", "uwsgi", "scgi" })
                conf.AppendFormat("  {0}_temp_path {1}/{0};\n", temp, serverDir);
            conf.AppendFormat("  server {{\n    listen {0}:{1};\n", Host, httpPort);
            // The regex captures everything after the site name, including the slash. For a
            // request to /name/Default.aspx, $1 is /Default.aspx and SCRIPT_FILENAME becomes the
            // pages folder followed by /Default.aspx.
            conf.AppendFormat("    location ~ ^/{0}(/.*)$ {{\n", FoxyVSDHelper.VirtualWebSiteName);
            conf.AppendFormat("      root {0};\n", pages);
            conf.AppendFormat("      fastcgi_pass {0}:{1};\n", Host, fastCgiPort);
            conf.AppendLine("      include /etc/nginx/fastcgi_params;");
            conf.AppendFormat("      fastcgi_param SCRIPT_FILENAME {0}$1;\n", pages);
            conf.AppendLine("      fastcgi_param PATH_INFO \"\";");
            conf.AppendLine("    }\n  }\n}");
            string confPath = Path.Combine(serverDir, "nginx.conf");
            File.WriteAllText(confPath, conf.ToString());

            // The ASP.NET host maps the site's virtual path to the pages folder and listens on the
            // FastCGI port that nginx forwards to.
            _aspNetHost = Start("fastcgi-mono-server4", string.Format("/applications=/{0}:{1}/ /socket=tcp:{2}:{3}",
                FoxyVSDHelper.VirtualWebSiteName, pages, Host, fastCgiPort));
            // These arguments are kept so the stop command uses the same prefix and configuration,
            // and so finds the same pid file.
            _httpServerArguments = string.Format("-p {0} -e {0}/error.log -c {1}", serverDir, confPath);
            _httpServer = Start("nginx", _httpServerArguments);
            // Each wait gives up after about 20 seconds without an error, so a URL is returned
            // even if a server never came up.
            WaitForPort(fastCgiPort);
            WaitForPort(httpPort);

            _url = new Uri(string.Format("http://{0}:{1}/{2}", Host, httpPort, FoxyVSDHelper.VirtualWebSiteName));
            return _url;
        }

        /// <summary>
        /// nginx is asked to stop, so that its workers end with it; the ASP.NET host is ended and
        /// nginx's folder removed.
        /// </summary>
        internal static void StopWebServer()
        {
            if (_httpServer != null && !_httpServer.HasExited)
            {
                // The stop command gets 5 seconds to run, then nginx gets another 5 seconds to
                // exit before it is killed.
                Start("nginx", _httpServerArguments + " -s stop").WaitForExit(5000);
                if (!_httpServer.WaitForExit(5000))
                    _httpServer.Kill();
            }
            if (_aspNetHost != null && !_aspNetHost.HasExited)
            {
                _aspNetHost.Kill();
                _aspNetHost.WaitForExit(5000);
            }
            // The folder is deleted last, after both processes have ended.
            if (_serverDir != null && Directory.Exists(_serverDir))
                Directory.Delete(_serverDir, true);
            _httpServer = null;
            _aspNetHost = null;
            _url = null;
        }

        private static Process Start(string fileName, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
            info.UseShellExecute = false;
            // Both streams are read asynchronously by empty handlers, so the output is discarded
            // and a full pipe cannot block the child process.
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process process = Process.Start(info);
            process.OutputDataReceived += delegate { };
            process.ErrorDataReceived += delegate { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Waits up to 20 seconds for a server to listen on the port.
        /// </summary>
        private static void WaitForPort(int port)
        {
            // The loop makes 200 tries with 100 ms sleeps between them; a successful connect
            // returns at once.
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(Host, port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
