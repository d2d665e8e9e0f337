/*
 * Runs generation of a report or print document on a background thread and turns its events into
 * cached page data. StartGenerateDocument registers a CachedGeneratingDocument, attaches handlers,
 * and starts two threads through ThreadStarter: a consumer that drains ToZipQueue into the
 * CachedDocument, and a generator that calls Generate or Render. The page event handlers run on
 * the generator thread, build CachedPageData for pages that PageRequestQueue lets through, and
 * enqueue it. A null queue entry tells the consumer to stop. Handlers find their shared state
 * through the document's UserData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Threading;
using C1.C1Report;
using C1.C1Preview;
namespace C1.Web.UI.Controls.C1Report.ReportService {
	class GenerateDoc {

		/// <summary>
		/// State for one generation run, shared by the event handlers and the consumer thread;
		/// ToZipQueue is guarded by locking the list itself, and the AutoReset handle wakes the
		/// consumer once per Set.
		/// </summary>
		class C1DocUserData {
			public readonly CachedDocumentInfo CachedDocInfo;
			public readonly string GeneratingDocumentKey;
			public readonly List<CachedPageData> ToZipQueue = new List<CachedPageData>();
			public readonly EventWaitHandle ToZipQueueWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
			public C1DocUserData(CachedDocumentInfo cdocInfo, string generatingDocumentKey) {
				CachedDocInfo = cdocInfo;
				GeneratingDocumentKey = generatingDocumentKey;
			}
		}

		/// <summary>
		/// When rep is non-null, the report's internal document replaces doc as the source of page
		/// events, and the report itself is rendered and raises LongOperation. UserData must be set
		/// before either thread starts, since every handler reads it.
		/// </summary>
		public static void StartGenerateDocument(ServiceCache scache, CachedDocumentInfo cdocInfo, C1.C1Report.C1Report rep, C1PrintDocument doc) {

			if (rep == null && doc == null) {
				return;
			}

			C1DocUserData c1docUserData = new C1DocUserData(cdocInfo, KeyMaker.GeneratingDocumentKey(cdocInfo.CachedDoc.Key));
			CachedGeneratingDocument cgdoc = new CachedGeneratingDocument(cdocInfo.CachedDoc.Key, doc, rep);
			// The cached document must already be in the cache, because this entry depends on its
			// key.
			CacheHandler.Add(c1docUserData.GeneratingDocumentKey, cgdoc);
			if (rep != null) {
				doc = rep.C1DocumentInternal;
			}
			doc.UserData = c1docUserData;

			doc.PageAdded += new PageEventHandler(GeneratingDocument_PageAdded);
			doc.PageChanged += new PageEventHandler(GeneratingDocument_PageChanged);
			doc.DocumentEnded += new EventHandler(GeneratingDocument_DocumentEnded);
			if (rep != null) {
				rep.LongOperation += new LongOperationEventHandler(GeneratingDocument_LongOperation);
			} else {
				doc.LongOperation += new LongOperationEventHandler(GeneratingDocument_LongOperation);
			}
			
			// Message Queue 		
			Thread toZipQueueThread = new Thread(new ParameterizedThreadStart(ThreadStarter.Start));
			// The consumer thread is started before the generator; both receive the request's
			// HttpContext and the document key through ThreadStarter.Params.
			toZipQueueThread.Start(new ThreadStarter.Params(cdocInfo.Context, new ParameterizedThreadStart(AddGeneratedPagesToZipThread), c1docUserData, cdocInfo.CachedDoc.Key));


			Thread t = new Thread(new ParameterizedThreadStart(ThreadStarter.Start));
			t.Start(new ThreadStarter.Params(cdocInfo.Context, new ParameterizedThreadStart(GenerateDocument), (rep == null) ? (object)doc : (object)rep, cdocInfo.CachedDoc.Key));
		}

		/// <summary>
		/// Drains the queue in FIFO order. When the queue is empty it waits until Set is called or
		/// one second passes, then checks again, so a queue that stays empty is polled once a
		/// second.
		/// </summary>
		private static void AddGeneratedPagesToZipThread(object o) {
			C1DocUserData c1DocUserData = (C1DocUserData)o;
			List<CachedPageData> toZipQueue = c1DocUserData.ToZipQueue;
			EventWaitHandle eventWaitHandle = c1DocUserData.ToZipQueueWaitHandle;
			ServiceCache.LogMessage("ToZipPagesQueue Started.");
			while (true) {
				bool queueEmpty = false;
				lock (toZipQueue) {
					queueEmpty = toZipQueue.Count == 0;
				}
				if (queueEmpty) {
					eventWaitHandle.WaitOne(1000);
				}
				CachedPageData cpd = null;
				lock (toZipQueue) {
					if (toZipQueue.Count > 0) {
						cpd = toZipQueue[0];
						toZipQueue.RemoveAt(0);
						// null is the stop sentinel, enqueued at document end or when generation
						// fails; anything queued after it is left unprocessed.
						if (cpd == null) {
							ServiceCache.LogMessage("ToZipPagesQueue ENDED!");
							break;
						}
					}
				}
				// Zip work runs outside the queue lock, so producers can keep enqueueing while a
				// page is written.
				if (cpd != null) {
					string key = c1DocUserData.CachedDocInfo.CachedDoc.Key;
					CachedDocument cdoc = c1DocUserData.CachedDocInfo.CachedDoc;
					cdoc.RetryAddCachedPageToZip(cpd, c1DocUserData.CachedDocInfo.C1Doc, c1DocUserData.CachedDocInfo.Context);
					ServiceCache.LogMessage("ToZipPagesQueue added page" );
				}
			}
		}

		/// <summary>
		/// Generation runs synchronously on this thread, so every page handler runs here too. A
		/// value of neither type does nothing.
		/// </summary>
		private static void GenerateDocument(object doc) {
			try {
				if (doc is C1PrintDocument) {
					((C1PrintDocument)doc).Generate(RefreshModeEnum.InitialSynchronous); // this will kick off the generating event handlers
				} else if (doc is C1.C1Report.C1Report) {
					((C1.C1Report.C1Report)doc).Render(); // this will kick off the generating event handlers
				}
			}
			catch {
				// On failure the consumer is stopped with the sentinel and the generating marker
				// is removed before the exception is rethrown.
				C1DocUserData c1docUserData;
				if (doc is C1PrintDocument) {
					c1docUserData = ((C1PrintDocument)doc).UserData as C1DocUserData;
				} else {
					c1docUserData = ((C1.C1Report.C1Report)doc).C1DocumentInternal.UserData as C1DocUserData;
				}
				lock (c1docUserData.ToZipQueue) {
					c1docUserData.ToZipQueue.Add(null);
					ServiceCache.LogMessage("GenerateDocument aborted");
					c1docUserData.ToZipQueueWaitHandle.Set();
				}

				CacheHandler.Remove(c1docUserData.GeneratingDocumentKey, c1docUserData.CachedDocInfo.Context);
				ServiceCache.LogMessage("Aborted generating document from cache: " + c1docUserData.GeneratingDocumentKey);
				throw;
			}
		}

		private static void GeneratingDocument_LongOperation(object sender, LongOperationEventArgs e) {
			string s = "Long op, complete: " + (e.Complete * 100d).ToString();
			ServiceCache.LogMessage(s);
			C1DocUserData c1docUserData;
			// Rounds to a whole percent, e.g. Complete 0.374 gives 37 and 0.995 gives 100.
			int percentComplete = (int)Math.Round(e.Complete * 100d);
			if (sender is C1PrintDocument) {
				c1docUserData = ((C1PrintDocument)sender).UserData as C1DocUserData;
			} else {
				c1docUserData = ((C1.C1Report.C1Report)sender).C1DocumentInternal.UserData as C1DocUserData;
				// For a report, a reported 0 falls back to the internal document's own
				// GeneratingComplete.
				if (percentComplete == 0) {
					percentComplete = (int)Math.Round(((C1.C1Report.C1Report)sender).C1DocumentInternal.GeneratingComplete * 100d);
				}
			}
			CachedGeneratingDocument cgdoc = CacheHandler.GetGeneratingDocument(c1docUserData.GeneratingDocumentKey, c1docUserData.CachedDocInfo.Context);
			c1docUserData.CachedDocInfo.CachedDoc.SetPercentComplete(percentComplete);
		}

		/// <summary>
		/// A page is built and queued only when AddingCachedPage returns true for this document,
		/// index and generation; Make runs here on the generator thread.
		/// </summary>
		private static void AddGeneratedPage(C1PrintDocument doc, C1DocUserData c1docUserData, int pageIndex, int generation) {
			if (PageRequestQueue.AddingCachedPage(c1docUserData.CachedDocInfo.Context, c1docUserData.CachedDocInfo.CachedDoc.Key, pageIndex, generation)) {
				CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;
				CachedPageData cpd = CachedPageData.Make(cdoc, doc, pageIndex, c1docUserData.CachedDocInfo.Context);
				// Message Queue:
				lock (c1docUserData.ToZipQueue) {
					c1docUserData.ToZipQueue.Add(cpd);
					c1docUserData.ToZipQueueWaitHandle.Set();
				}
				ServiceCache.LogMessage("added generated page " + pageIndex.ToString());
			}
		}

		private static void GeneratingDocument_PageAdded(C1PrintDocument sender, PageEventArgs e) {
			int pageIndex = e.Page.Index;
			ServiceCache.LogMessage("Page added " + pageIndex.ToString());
			C1PrintDocument doc = sender;
			C1DocUserData c1docUserData = doc.UserData as C1DocUserData;
			CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;

			// Message Queue
			C1Page doc_pages;
			SizeD size;
			OffsetsD margins;

			doc_pages = doc.Pages[pageIndex];
			// Full page size and margins are converted from rendering units to the cached
			// document's Dpi before being stored in PageInfo.
			size = new SizeD(
				doc.FromRU(doc_pages.ResolvedPage.FullWidth, UnitTypeEnum.RenderingUnit, cdoc.Dpi),
				doc.FromRU(doc_pages.ResolvedPage.FullHeight, UnitTypeEnum.RenderingUnit, cdoc.Dpi));
			margins = doc.FromRU(doc_pages.ResolvedInfo.PageMargins, UnitTypeEnum.RenderingUnit, cdoc.Dpi, cdoc.Dpi);
			CachedDocument.PageInfo pi = new CachedDocument.PageInfo(size, margins);
			lock (cdoc.SyncRoot) {
				// The count and the list are updated together under SyncRoot. PageInfos is indexed
				// by page index elsewhere, so pages are expected to arrive in order.
				cdoc.IncreaseCurrentPageCount();
				cdoc.PageInfos.Add(pi);
			}

			int[] pagesToCache = PageRequestQueue.GetQueuedPages(c1docUserData.CachedDocInfo.Context, c1docUserData.CachedDocInfo.CachedDoc.Key);
			foreach (int page in pagesToCache) {
				// only add pages that are generated
				// see CachedDocument.GetCachedPage() - after delivering this page, client requests (generates) missing pages
				// avoid competition among page generating threads
				if (page <= pageIndex) {
					AddGeneratedPage(doc, c1docUserData, page, pi.Generation);
				}
			}
		}

		private static void GeneratingDocument_PageChanged(C1PrintDocument sender, PageEventArgs e) {
			int pageIndex = e.Page.Index;
			ServiceCache.LogMessage("Page changed " + pageIndex.ToString());
			C1PrintDocument doc = sender;
			C1DocUserData c1docUserData = doc.UserData as C1DocUserData;
			CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;

			// Message Queue
			CachedDocument.PageInfo pi;
			lock (cdoc.SyncRoot) {
				pi = cdoc.PageInfos[e.Page.Index];
			}
			// Raising the generation changes the page key that CachedPageData.Make registers, so a
			// rebuilt page is cached as a new entry.
			pi.IncrementGeneration();

			int[] pagesToCache = PageRequestQueue.GetQueuedPages(c1docUserData.CachedDocInfo.Context, c1docUserData.CachedDocInfo.CachedDoc.Key);
			foreach (int page in pagesToCache) {
				// only add pages that are generated
				// see CachedDocument.GetCachedPage() - after delivering this page, client requests (generates) missing pages
				// avoid competition among page generating threads
				if (page <= e.Page.Index) {
					AddGeneratedPage(doc, c1docUserData, page, pi.Generation);
				}
			}
		}

		private static void GeneratingDocument_DocumentEnded(object sender, EventArgs e) {
			ServiceCache.LogMessage("GeneratingDocument_DocumentEnded");
			C1PrintDocument doc = (C1PrintDocument)sender;
			C1DocUserData c1docUserData = doc.UserData as C1DocUserData;
			CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;

			int[] pagesToCache = PageRequestQueue.GetQueuedPages(c1docUserData.CachedDocInfo.Context, cdoc.Key);
			foreach (int page in pagesToCache) {
				// Queued indices outside the final page range are skipped, e.g. a request for page
				// 12 of a 10-page document.
				if (page >= 0 && page < doc.Pages.Count) {
					AddGeneratedPage(doc, c1docUserData, page, cdoc.PageInfos[page].Generation);
				}
			}

			// Pages not yet cached at their current generation are built here as well, so after
			// this loop each page has been offered to AddGeneratedPage once more.
			for (int i = 0; i < doc.Pages.Count; ++i) {
				int generation = cdoc.PageInfos[i].Generation;
				if (!PageRequestQueue.IsPageCached(c1docUserData.CachedDocInfo.Context, cdoc.Key, i, generation)) {
					AddGeneratedPage(doc, c1docUserData, i, generation);
				}
			}

			// The sentinel goes in after every page from the loops above, so the FIFO consumer
			// handles all of them before it stops.
			lock (c1docUserData.ToZipQueue) {
				c1docUserData.ToZipQueue.Add(null);
				ServiceCache.LogMessage("GeneratingDocument_DocumentEnded");
				c1docUserData.ToZipQueueWaitHandle.Set();
			}

			DocumentOutline outline = Util.MakeDocumentOutline(doc, cdoc.Key);
			// Outline and 100% are set together under SyncRoot, so readers never see 100% before
			// the outline exists.
			lock (cdoc.SyncRoot) {
				cdoc.Outline = outline;
				cdoc.SetPercentComplete(100);
			}
			// The generating marker is removed before the document is cached via CacheC1d.
			CacheHandler.Remove(c1docUserData.GeneratingDocumentKey, c1docUserData.CachedDocInfo.Context);
			ServiceCache.LogMessage("Removed generating document from cache: " + c1docUserData.GeneratingDocumentKey);

			cdoc.CacheC1d(doc, c1docUserData.CachedDocInfo.Context);
		}
	}
}
