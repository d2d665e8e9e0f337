/*
 * Stores the report service's per-document objects in the ASP.NET Cache under string keys. The
 * CachedDocument entry depends on its file and expires either slidingly or absolutely, as
 * ReportCache says. Most other entries name a cached document key or page key as a
 * CacheDependency, so removing that key also evicts them. When the document, a page image or a
 * CachedC1d entry is evicted, a removal callback deletes its work directory or file. Getters use
 * `as`, so they return null for a missing key or a value of another type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Threading;
using C1.Web.UI;
using C1.C1Preview;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using C1.C1Preview.Util;
using System.Web.Caching;



namespace C1.Web.UI.Controls.C1Report.ReportService {
	static class CacheHandler {

		/// <summary>
		/// Sliding and absolute expiry are exclusive: with Sliding set, the entry lives while it
		/// keeps being read within Expiration minutes; otherwise it is dropped Expiration minutes
		/// after insertion, e.g. 20 gives now plus 20 minutes whatever the traffic.
		/// </summary>
		public static void Add(CachedDocument cdoc, ReportCache reportCache) {
			lock (cdoc.SyncRoot) {
				DateTime absolute = DateTime.MaxValue;
				TimeSpan sliding = TimeSpan.Zero;
				if (reportCache.Sliding) {
					absolute = DateTime.MaxValue;
					sliding = TimeSpan.FromMinutes(reportCache.Expiration);
				}
				else {
					absolute = (DateTime.Now).Add(TimeSpan.FromMinutes(reportCache.Expiration));
					sliding = TimeSpan.Zero;
				}
				// A change to the document's file on disk also evicts the entry, which fires the
				// removal callback below.
				CacheDependency fd = new CacheDependency(cdoc.FileName);
				HttpContext.Current.Cache.Insert(cdoc.Key, cdoc, fd, absolute, sliding, reportCache.Priority, CacheDocumentRemovedCallback);
			}
		}

		public static CachedDocument GetCachedDocument(string documentKey) {
			return GetCachedDocument(documentKey, HttpContext.Current);
		}

		public static CachedDocument GetCachedDocument(string documentKey, HttpContext context) {
			CachedDocument cdoc = context.Cache.Get(documentKey) as CachedDocument;
			return cdoc;
		}

		/// <summary>
		/// Runs on every removal reason, including expiry, memory pressure and dependency change;
		/// it takes the document's SyncRoot so the directory is not deleted while another holder of
		/// that lock is using it.
		/// </summary>
		static private void CacheDocumentRemovedCallback(String key, Object value, CacheItemRemovedReason reason) {
			// clean up directory:
			CachedDocument cdoc = value as CachedDocument;
			ServiceCache.LogWarning(
			  String.Format("CacheDocumentRemovedCallback: deleting work directory {0}...",
				cdoc.WorkDir));

			try {
				lock (cdoc.SyncRoot) {
					Util.DeleteWorkDir(cdoc.WorkDir, true);
				}
				ServiceCache.LogWarning(
				  String.Format("CacheDocumentRemovedCallback: deleted work directory {0} - DONE.",
					cdoc.WorkDir));
			}
			catch {
				ServiceCache.LogError(String.Format("Could not remove work directory: {0} (FileName: {1}, ReportName: {2})", cdoc.WorkDir, cdoc.FileName, cdoc.ReportName));
				throw;
			}
		}

		/// <summary>
		/// The generating marker depends on the cached document key, so it disappears with the
		/// document; NotRemovable keeps it from being evicted under memory pressure while
		/// generation is still running. A dependency key that is not in the cache when the entry is
		/// inserted counts as already changed and removes the entry at once, so the document must
		/// be added first.
		/// </summary>
		public static void Add(string key, CachedGeneratingDocument gdoc) {
			CacheDependency fd = new CacheDependency(null, new string[] { gdoc.DocumentKey });
			HttpContext.Current.Cache.Insert(key, gdoc, fd, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
		}

		public static CachedGeneratingDocument GetGeneratingDocument(string generatingDocumentKey, HttpContext context) {
			CachedGeneratingDocument gdoc = context.Cache.Get(generatingDocumentKey) as CachedGeneratingDocument;
			return gdoc;
		}

		/// <summary>
		/// Keeps the C1PrintDocument for 10 minutes after its last read, and no longer than the
		/// CachedDocument under cdoc.Key.
		/// </summary>
		public static void Add(string key, CachedC1Doc cc1doc, CachedDocument cdoc, HttpContext context) {
			CacheDependency fd = new CacheDependency(null, new string[] { cdoc.Key });
			context.Cache.Insert(key, cc1doc, fd, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(10), CacheItemPriority.Normal, null);
		}
		public static CachedC1Doc GetCachedC1Doc(string key) {
			CachedC1Doc cc1doc = HttpContext.Current.Cache.Get(key) as CachedC1Doc;
			return cc1doc;
		}
		/// <summary>
		/// Page generation runs are tied to documentKey and slide for 30 minutes.
		/// </summary>
		public static void Add(string key, string documentKey, List<CachedDocument.PageGenRun> runs) {
			CacheDependency fd = new CacheDependency(null, new string[] { documentKey });
			HttpContext.Current.Cache.Insert(key, runs, fd, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(30), CacheItemPriority.NotRemovable, null);
		}
		public static List<CachedDocument.PageGenRun> GetPageGenRuns(string key) {
			List<CachedDocument.PageGenRun> runs = HttpContext.Current.Cache.Get(key) as List<CachedDocument.PageGenRun>;
			return runs;
		}
		/// <summary>
		/// Error lists and page request queues depend on no other key; each is dropped after an
		/// hour without being read.
		/// </summary>
		public static void Add(string key, ThreadedErrors te, HttpContext context) {
			context.Cache.Insert(key, te, null, Cache.NoAbsoluteExpiration, TimeSpan.FromHours(1), CacheItemPriority.High, null);
		}
		public static ThreadedErrors GetThreadedErrors(string key, HttpContext context) {
			ThreadedErrors te = context.Cache.Get(key) as ThreadedErrors;
			return te;
		}
		public static void Add(string key, PageRequestQueue prq, HttpContext context) {
			context.Cache.Insert(key, prq, null, Cache.NoAbsoluteExpiration, TimeSpan.FromHours(1), CacheItemPriority.High, null);
		}
		public static PageRequestQueue GetPageRequestQueue(string key, HttpContext context) {
			PageRequestQueue prq = context.Cache.Get(key) as PageRequestQueue;
			return prq;
		}

		// zip support
		public static void Add(CachedPageImage cpi, string documentKey, string cachedDocumentPageKey) {
			// The image is evicted when either the document key or this page's key leaves the
			// cache; both keys must already be present, or the entry is removed immediately. It is
			// keyed by its own file path.
			CacheDependency cd = new CacheDependency(null, new string[] { documentKey, cachedDocumentPageKey });
			HttpContext.Current.Cache.Insert(cpi.FilePath, cpi, cd, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, CachePageImageRemovedCallback);
		}

		public static CachedPageImage GetCachedPageImage(string key) {
			CachedPageImage cpi = HttpContext.Current.Cache.Get(key) as CachedPageImage;
			return cpi;
		}

		/// <summary>
		/// Deletes the image file once the entry is gone, whatever the removal reason.
		/// </summary>
		static private void CachePageImageRemovedCallback(String key, Object value, CacheItemRemovedReason reason) {
			CachedPageImage cpi = value as CachedPageImage;
			Util.DeleteWorkFile(cpi.FilePath);
		}

		public static void Add(CachedC1d cc1d, string documentKey, HttpContext context) {
			CacheDependency cd = new CacheDependency(null, new string[] { documentKey });
			context.Cache.Insert(cc1d.FilePath, cc1d, cd, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, CachedC1dRemovedCallback);
		}

		/// <summary>
		/// Waits at most one second for the write lock so that no reader holding the same lock is
		/// using the file; if the lock is not obtained in time, the delete is not attempted.
		/// </summary>
		static private void CachedC1dRemovedCallback(String key, Object value, CacheItemRemovedReason reason) {
			CachedC1d cc1d = value as CachedC1d;
			if (cc1d.Lock.TryEnterWriteLock(1000)) {
				try {
					Util.DeleteWorkFile(cc1d.FilePath);
				}
				finally {
					cc1d.Lock.ExitWriteLock();
				}
			}
		}

		/// <summary>
		/// The value is the key string itself. The entry serves as a marker that page image entries
		/// can depend on, and it goes away with the document.
		/// </summary>
		public static void Add(string cachedDocumentPageKey, string documentKey, HttpContext context) {
			CacheDependency cpid = new CacheDependency(null, new string[] { documentKey });
			context.Cache.Insert(cachedDocumentPageKey, cachedDocumentPageKey, cpid, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
		}

		/// <summary>
		/// Removing a key also runs that entry's removal callback and evicts every entry that
		/// depends on it.
		/// </summary>
		public static void Remove(string key, HttpContext context) {
			context.Cache.Remove(key);
		}
	}
}
