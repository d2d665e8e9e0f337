/*
 * Holds a C1PrintDocument together with its own lock object, which callers can take to serialize
 * their use of that document.
 */
using System.Web;
using C1.C1Preview;
namespace C1.Web.UI.Controls.C1Report.ReportService {
    class CachedC1Doc {
        private C1PrintDocument _c1doc;
        private object _syncRoot = new object();
        public CachedC1Doc(C1PrintDocument c1doc) {
            _c1doc = c1doc;
        }
        public object SyncRoot { get { return _syncRoot; } }
        public C1PrintDocument C1Doc { get { return _c1doc; } }
    }
}
