/*
 * Carries a CachedDocument, a C1PrintDocument and the HttpContext of the starting request as one
 * object. GenerateDoc hands it to its background threads and event handlers, which read the cache
 * and the context through it.
 */
using System.Web;
using C1.C1Report;
using C1.C1Preview;

namespace C1.Web.UI.Controls.C1Report.ReportService {
    class CachedDocumentInfo {
        private CachedDocument _cachedDoc;
        private C1PrintDocument _c1Doc;
        private HttpContext _context;

        public CachedDocumentInfo(CachedDocument cdoc, C1PrintDocument c1doc, HttpContext context) {
            _c1Doc = c1doc;
            _cachedDoc = cdoc;
            _context = context;
        }
        public CachedDocument CachedDoc {
            get {
                return _cachedDoc;
            }
        }
        public C1PrintDocument C1Doc {
            get {
                return _c1Doc;
            }
        }
        public HttpContext Context {
            get {
                return _context;
            }
        }
    }
}
