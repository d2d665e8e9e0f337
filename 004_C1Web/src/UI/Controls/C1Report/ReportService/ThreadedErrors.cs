/*
 * Collects error messages per document in a cached list, so errors raised on one thread can be
 * read later by another request. PushError creates the list on first use, PopAllErrors returns and
 * empties it, and PopErrors joins the result into one string. Both cache accesses run under a lock
 * on the type.
 */
using System.Web;
using System.Collections.Generic;
using System.Text;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
    internal class ThreadedErrors
    {
        private ThreadedErrors()
        {
            _errors = new List<string>();
        }

        private List<string> _errors;

        public static void PushError(HttpContext context, string documentKey, string error)
        {
            string threadErrorsKey = KeyMaker.ThreadedErrorsKey(documentKey);

            lock (typeof(ThreadedErrors))
            {
                ThreadedErrors threadedErrors = CacheHandler.GetThreadedErrors(threadErrorsKey, context);
                if (threadedErrors == null)
                {
                    threadedErrors = new ThreadedErrors();
                    CacheHandler.Add(threadErrorsKey, threadedErrors, context);
                }

                threadedErrors._errors.Add(error);
            }
        }

        public static string[] PopAllErrors(HttpContext context, string documentKey)
        {
            string threadErrorsKey = KeyMaker.ThreadedErrorsKey(documentKey);

            lock (typeof(ThreadedErrors))
            {
                ThreadedErrors threadedErrors = CacheHandler.GetThreadedErrors(threadErrorsKey, context);
                // Null, not an empty array, means no errors, whether or not the list exists.
                if (threadedErrors == null || threadedErrors._errors.Count == 0)
                    return null;

                string[] res = threadedErrors._errors.ToArray();
                // Cleared after copying, so each error is returned once.
                threadedErrors._errors.Clear();
                return res;
            }
        }

        public static string PopErrors(string documentKey)
        {
            // Uses the current request's context, so it needs to run on a thread that has one.
            string[] errors = PopAllErrors(HttpContext.Current, documentKey);
            if (errors == null)
                return null;

            StringBuilder sb = new StringBuilder();
            // Each error is followed by a newline: "a" and "b" give "a\nb\n".
            foreach (string error in errors)
            {
                sb.Append(error);
                sb.Append('\n');
            }

            return sb.ToString();
        }
    }
}
