/*
 * Marks a document as still generating. CacheHandler stores it under the generating key, tied to
 * DocumentKey, and GenerateDoc removes it when generation ends or fails.
 */
using System.Web;
using C1.C1Report;
using C1.C1Preview;

namespace C1.Web.UI.Controls.C1Report.ReportService {
    class CachedGeneratingDocument {
        private string _documentKey;
        private C1PrintDocument _c1Doc;
        public CachedGeneratingDocument(string cachedDocumentKey, C1PrintDocument c1doc, C1.C1Report.C1Report c1rep) {
            _documentKey = cachedDocumentKey;
            // A null c1doc requires a non-null c1rep, whose internal document is used instead.
            if (c1doc == null) {
                c1doc = c1rep.C1DocumentInternal;
            }
            _c1Doc = c1doc;
        }
        public string DocumentKey { get { return _documentKey; } }
        public C1PrintDocument Document { get { return _c1Doc; } }
    }
}
