/*
 * Builds the string names that the report service uses for its session identity, working files,
 * URLs and cache entries. A document key from CachedDocumentKey is the common root: most other
 * helpers append fixed suffixes, or page, resolution and generation numbers, to it, so the same
 * inputs always give the same name. File paths are joined with a backslash and URLs with a single
 * slash. Numbers are formatted with the invariant culture, so names do not change with the
 * server's locale.
 */
using System;
using System.Web;
using System.Globalization;
using System.Drawing.Imaging;
using System.Security.Cryptography;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
    internal static class KeyMaker
    {
        /// <summary>
        /// Requires session state on the context. The first call creates an ID and stores it in the
        /// session, and later calls in that session return the stored value, so keys built from it
        /// stay the same across requests.
        /// </summary>
        public static string SessionID(HttpContext context)
        {
            string sessionID = (string)context.Session["__C1ReportSessionID"];
            if (sessionID == null)
            {
                byte[] randomBytes = new byte[16];
                new RNGCryptoServiceProvider().GetBytes(randomBytes);
                // The current ticks, an underscore, then the 16 random bytes as 32 hex digits with
                // the dashes removed.
                sessionID = DateTime.Now.Ticks.ToString() + "_" + BitConverter.ToString(randomBytes).Replace("-", string.Empty);
                context.Session["__C1ReportSessionID"] = sessionID;
            }
            return sessionID;
        }

        public static string PageZipPath(string workDir, string documentKey)
        {
            return string.Format(CultureInfo.InvariantCulture, @"{0}\{1}_pages.zip", workDir, documentKey);
        }

        public static string PageZipEntry(int pageIndex)
        {
            // Zero-pads the index to five digits, so page 7 gives "Page_00007".
            return string.Format(CultureInfo.InvariantCulture, @"Page_{0:00000}", pageIndex);
        }

        /// <summary>
        /// Key "abc", page 3, 96 dpi and ".png" give "abc_3_96.png"; ext must carry its own dot.
        /// </summary>
        public static string PageImageFileName(string documentKey, int pageIdx, int dpi, string ext)
        {
            string res = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}{3}",
                documentKey, pageIdx, dpi, ext);

            return res;
        }

        public static string C1dFileName(string documentKey, string ext)
        {
            string res = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                documentKey, ext);

            return res;
        }

        public static string PageThumbnailFileNameFormat(string documentKey, string ext)
        {
            // The doubled braces survive as a placeholder: key "abc" and ".png" give the format
            // string "abc_{0}_thumb.png" for a later string.Format call.
            string res = string.Format(CultureInfo.InvariantCulture, "{0}_{{0}}_thumb{1}",
                documentKey, ext);

            return res;
        }

        public static string FilePath(string workDir, string fileName)
        {
            return string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", workDir, fileName);
        }

        public static string FileUrl(string workUrl, string fileName)
        {
            // Avoids a doubled slash: "/work" and "/work/" both give "/work/a.png" for "a.png".
            string format = workUrl.EndsWith("/") ? "{0}{1}" : "{0}/{1}";
            string url = string.Format(CultureInfo.InvariantCulture, format, workUrl, fileName);
            return url;
        }

        public static string UnpagedHtmlFileName(string documentKey, string ext)
        {
            string res = string.Format(CultureInfo.InvariantCulture, "{0}_unpaged{1}",
                documentKey, ext);

            return res;
        }

        public static string CachedDocumentKey(string fileName, string reportName, bool share, HttpContext context)
        {
            // When shared, the session plays no part, so every session gets the same key for the
            // same file and report; otherwise the key differs per session.
            string routeKey = share ? string.Empty : SessionID(context);
            string reportKey = string.Format(CultureInfo.InvariantCulture, "{0}#{1}", fileName, reportName);

            // The hash codes of the route part and of the "file#report" string, each in hex,
            // joined by an underscore.
            string fileKey = string.Format(CultureInfo.InvariantCulture, "{0:X}_{1:X}",
                routeKey.GetHashCode(), reportKey.GetHashCode());

            return fileKey;
        }

        public static string GeneratingDocumentKey(string documentKey)
        {
            string generatingKey = string.Format(CultureInfo.InvariantCulture, "GeNeRaTiNg_{0}",
                documentKey);

            return generatingKey;
        }

        /// <summary>
        /// The generation is part of the key, so the same page under another generation gets a
        /// separate cache entry.
        /// </summary>
        public static string CachedDocumentPageKey(string documentKey, int pageIndex, int pageGeneration)
        {
            string res = string.Format(CultureInfo.InvariantCulture, "{0}_page{1}_gen{2}",
                documentKey, pageIndex, pageGeneration);

            return res;
        }

        public static string CachedC1DocKey(string documentKey)
        {
            string res = string.Format(CultureInfo.InvariantCulture, "{0}_c1doc",
                documentKey);

            return res;
        }

        public static string ThreadedErrorsKey(string documentKey)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}-errors-queue", documentKey);
        }

        public static string PageRequestsQueueKey(string documentKey)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}-page-requests-queue", documentKey);
        }
    }
}
