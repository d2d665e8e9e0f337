using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace ThemeBuilder.Utilities
{
    /// <summary>
    /// Helpers shared by the panels: number checks, style folder names, and opening files,
    /// folders and pages with the system's programs.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// Whether the text is a number, such as "12" or "-1.5".
        /// </summary>
        internal static bool CanConvert2Number(string text)
        {
            double d;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// Splits a control folder path "...\VisualStyles\Style\Control" into its control name, its
        /// style name and the folder that holds the styles.
        /// </summary>
        internal static Hashtable GetVisualStyleInfosByPath(string controlPath)
        {
            string path = controlPath.TrimEnd('\\', '/');
            int i = path.LastIndexOfAny(new char[] { '\\', '/' });
            string styleFolder = path.Substring(0, i);
            int j = styleFolder.LastIndexOfAny(new char[] { '\\', '/' });
            Hashtable infos = new Hashtable();
            infos[VisualStyleInfo.ControlName] = path.Substring(i + 1);
            infos[VisualStyleInfo.VisualStyle] = styleFolder.Substring(j + 1);
            infos[VisualStyleInfo.VisualStyles] = styleFolder.Substring(0, j);
            return infos;
        }

        /// <summary>
        /// Opens a file with the program the system gives its type.
        /// </summary>
        internal static void OpenFile(string path)
        {
            StartExplorer(path);
        }

        /// <summary>
        /// Shows a file's or folder's name, place, size and dates.
        /// </summary>
        internal static void ShowFileProperties(string path)
        {
            FileSystemInfo info = Directory.Exists(path) ? (FileSystemInfo)new DirectoryInfo(path) : new FileInfo(path);
            long size = 0;
            if (info is DirectoryInfo)
            {
                foreach (FileInfo f in ((DirectoryInfo)info).GetFiles("*", SearchOption.AllDirectories))
                    size += f.Length;
            }
            else
            {
                size = ((FileInfo)info).Length;
            }
            string text = string.Format("{0}\n{1}\n{2:N0} bytes\nCreated: {3}\nModified: {4}",
                info.Name, info.FullName, size, info.CreationTime, info.LastWriteTime);
            MessageBox.Show(text, info.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens a folder in the file manager, or an address in the system's browser.
        /// </summary>
        internal static void StartExplorer(string path)
        {
            ProcessStartInfo info = new ProcessStartInfo(path);
            info.UseShellExecute = true;
            // Elsewhere than on Windows the desktop's own opener, xdg-open, is asked.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                info = new ProcessStartInfo("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
            Process.Start(info);
        }

        /// <summary>
        /// Zooms the page shown in the browser, in percent.
        /// </summary>
        internal static void Zoom(WebBrowser browser, int percent)
        {
            if (browser == null || browser.Document == null || browser.Document.Body == null)
                return;
            browser.Document.Body.Style = string.Format("zoom:{0}%", percent);
        }
    }
}
