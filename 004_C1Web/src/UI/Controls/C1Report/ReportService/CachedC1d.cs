/*
 * Pairs a work file path with a ReaderWriterLockSlim that CacheHandler's eviction callback takes
 * in write mode before it deletes the file.
 */
using System.Web;
using System.Threading;
using C1.C1Preview;
namespace C1.Web.UI.Controls.C1Report.ReportService {
    class CachedC1d : CachedWorkFile {
        private ReaderWriterLockSlim _cachedC1dLock;
        public CachedC1d(string c1dPath, ReaderWriterLockSlim cachedC1dock) : base(c1dPath) {
            _cachedC1dLock = cachedC1dock;
        }
        public ReaderWriterLockSlim Lock { get { return _cachedC1dLock; } }
    }
}
