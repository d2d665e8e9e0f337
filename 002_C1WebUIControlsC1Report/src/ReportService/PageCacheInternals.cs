using System;
using System.Web;
using System.Web.Caching;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using C1.C1Preview;
using C1.C1Report;
using C1.Web.UI.Controls.C1Report.ReportService;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
	#region assemblyMarkup

	internal class CachedDocumentInfo
	{
		private CachedDocument _cachedDoc;
		// remember here and not in CachedDocument because of cache dependency!
		private C1PrintDocument _c1Doc;
		// remember context with cached document info:  do not want to use HttpContext.Current if we are writing on a
		// background thread!
		private System.Web.HttpContext _context;

		public CachedDocumentInfo(CachedDocument cdoc, C1PrintDocument c1doc, System.Web.HttpContext context)
		{
			_c1Doc = c1doc;
			_cachedDoc = cdoc;
			_context = context;
		}

		public CachedDocument CachedDoc { get { return _cachedDoc; } }
		public C1PrintDocument C1Doc { get { return _c1Doc; } }
		public System.Web.HttpContext Context { get { return _context; } }
	}

	/// <summary>
	/// Cache entry that marks a document as still generating; it depends on the cached document
	/// key, so it disappears when that document leaves the cache.
	/// </summary>
	internal class CachedGeneratingDocument
	{
		private string _documentKey;
		private C1PrintDocument _c1Doc;

		public CachedGeneratingDocument(string cachedDocumentKey, C1PrintDocument c1doc, C1.C1Report.C1Report c1rep)
		{
			_documentKey = cachedDocumentKey;
			// A report renders into its internal print document, so that document is kept when no
			// print document was passed.
			_c1Doc = (c1doc != null) ? c1doc : c1rep.C1DocumentInternal;
		}

		public string DocumentKey { get { return _documentKey; } }
		public C1PrintDocument Document { get { return _c1Doc; } }
	}

	internal class CachedPageImage : CachedWorkFile
	{
		public Size Size;

		public CachedPageImage(string imagePath, Size size) : base(imagePath) 
		{
			Size = size;
		}
	}

	/// <summary>
	/// The lock guards the .c1d file; removal takes the write lock before deleting it so readers
	/// never lose the file mid-read.
	/// </summary>
	internal class CachedC1d : CachedWorkFile
	{
		private ReaderWriterLockSlim _cachedC1dLock;

		public CachedC1d(string c1dPath, ReaderWriterLockSlim cachedC1dock) : base(c1dPath) 
		{
			_cachedC1dLock = cachedC1dock;
		}

		public ReaderWriterLockSlim Lock { get { return _cachedC1dLock; } }
	}

	/// <summary>
	/// Callers lock SyncRoot while using C1Doc, since one print document is shared between
	/// requests.
	/// </summary>
	internal class CachedC1Doc
	{
		private C1PrintDocument _c1doc;
		private object _syncRoot = new object();

		public CachedC1Doc(C1PrintDocument c1doc)
		{
			_c1doc = c1doc;
		}

		public object SyncRoot { get { return _syncRoot; } }
		public C1PrintDocument C1Doc { get { return _c1doc; } }
	}


	/*
	 * Cached page data.  Used for sharing documents between ReportService instances.
	 */
	[Serializable]
	internal class CachedPageData
	{
		public int PageIndex = -1;
		public SizeD Size = SizeD.Empty;
		public byte[] MetafileData;
		public List<C1.C1Preview.Util.TextWordsRunInfo> TextRunInfos;
		public int Generation; 

		/// <summary>
		/// Renders one page to EMF+ bytes and text runs so another service instance can rebuild it
		/// without the print document. pageIndex must already have an entry in cdoc.PageInfos.
		/// </summary>
		public static CachedPageData Make(CachedDocument cdoc, C1PrintDocument c1doc, int pageIndex, HttpContext context)
		{

			CachedDocument.PageInfo pageInfo;
			// PageInfos is appended by the generating thread, so it is read under the document
			// lock.
			lock (cdoc.SyncRoot)
			{
				pageInfo = cdoc.PageInfos[pageIndex];
			}

			bool monochrome = false;
			CachedPageData cpd = new CachedPageData();
			cpd.PageIndex = pageIndex;
			cpd.Size = pageInfo.Size;
			cpd.Generation = pageInfo.Generation;
			cpd.TextRunInfos = c1doc.Pages[pageIndex].GetTextRunInfos(cdoc.Dpi, new char[] { ' ' });
			using (System.Drawing.Imaging.Metafile mf = c1doc.Pages[pageIndex].AsMetafile(
				null, System.Drawing.Imaging.EmfType.EmfPlusOnly, monochrome, true, System.Drawing.Drawing2D.SmoothingMode.HighQuality))
			{
				cpd.MetafileData = GraphicsUtils.WriteMetafileToMemory(mf);
			}

			// The key includes the generation, so a page changed after this call gets a new key
			// and this marker no longer counts it as done.
			String cachedPageKey = KeyMaker.CachedDocumentPageKey(cdoc.Key, pageIndex, pageInfo.Generation);
			// Marks the page as done; the marker depends on the document key and goes with it.
			CacheHandler.Add(cachedPageKey, cdoc.Key, context);
			return cpd;
		}
	}


	/*
	 * Cache handler class.
	 */
	internal static class CacheHandler
	{
		// cached document for document format
		public static void Add(CachedDocument cdoc, ReportCache reportCache)
		{
			lock(cdoc.SyncRoot)
			{
				// Exactly one of the two expirations is active, as the ASP.NET cache requires; for
				// example Expiration 20 gives either a 20 minute sliding window or a fixed time 20
				// minutes from now.
				DateTime absoluteExpiration = DateTime.MaxValue;
				TimeSpan slidingExpiration = TimeSpan.Zero;
				if (reportCache.Sliding)
				{
					absoluteExpiration = DateTime.MaxValue;
					slidingExpiration = TimeSpan.FromMinutes(reportCache.Expiration);
				}
				else
				{
					absoluteExpiration = DateTime.Now.Add(TimeSpan.FromMinutes(reportCache.Expiration));
					slidingExpiration = TimeSpan.Zero;
				}
				// Editing or deleting the document file evicts the entry, and the removal callback
				// then deletes its work directory.
				CacheDependency cachedDependency = new CacheDependency(cdoc.FileName);
				HttpContext.Current.Cache.Insert(
					cdoc.Key,
					cdoc,
					cachedDependency,
					absoluteExpiration,
					slidingExpiration,
					reportCache.Priority,
					new CacheItemRemovedCallback(CacheDocumentRemovedCallback));
			}
		}
		public static CachedDocument GetCachedDocument(String documentKey)
		{
			return GetCachedDocument(documentKey, HttpContext.Current);
		}
		public static CachedDocument GetCachedDocument(String documentKey, HttpContext context)
		{
			return context.Cache.Get(documentKey) as CachedDocument;
		}
		/// <summary>
		/// Runs on a cache thread with no request, so it uses only data held on the cached
		/// document.
		/// </summary>
		private static void CacheDocumentRemovedCallback(string key, object value, CacheItemRemovedReason reason)
		{
			CachedDocument cdoc = value as CachedDocument;
			ServiceCache.LogWarning(String.Format("CacheDocumentRemovedCallback: deleting work directory {0}...", cdoc.WorkDir));
			try
			{
				// Taken under the document lock so the directory is not deleted while another
				// thread is writing pages into it.
				lock (cdoc.SyncRoot)
				{
					Util.DeleteWorkDir(cdoc.WorkDir, true);
				}
				ServiceCache.LogWarning(String.Format("CacheDocumentRemovedCallback: deleted work directory {0} - DONE.", cdoc.WorkDir));
			}
			catch
			{
				ServiceCache.LogError(String.Format("Could not remove work directory: {0} (FileName: {1}, ReportName: {2})", cdoc.WorkDir, cdoc.FileName, cdoc.ReportName));
				throw;
			}
		}


		// generating document for document format
		public static void Add(String key, CachedGeneratingDocument gdoc)
		{
			// Depends on the cached document key: removing the document also drops this marker.
			// NotRemovable keeps memory pressure from evicting it mid-generation.
			CacheDependency generatingDependentcy = new CacheDependency(null, new String[] { gdoc.DocumentKey });
			HttpContext.Current.Cache.Insert(
				key,
				gdoc,
				generatingDependentcy,
				Cache.NoAbsoluteExpiration,
				Cache.NoSlidingExpiration,
				CacheItemPriority.NotRemovable,
				null);
		}
		public static CachedGeneratingDocument GetGeneratingDocument(String generatingDocumentKey, HttpContext context)
		{
			return context.Cache.Get(generatingDocumentKey) as CachedGeneratingDocument;
		}

		// C1D cache for image format
		public static void Add(String key, CachedC1Doc cc1doc, CachedDocument cdoc, HttpContext context)
		{
			// Sliding ten minutes; it also goes when the owning document is removed.
			CacheDependency cd = new CacheDependency(null, new String[] { cdoc.Key});
			context.Cache.Insert(
				key,
				cc1doc,
				cd, Cache.NoAbsoluteExpiration,
				TimeSpan.FromMinutes(10),
				CacheItemPriority.Normal, null);
		}
		public static CachedC1Doc GetCachedC1Doc(String key)
		{
			return HttpContext.Current.Cache.Get(key) as CachedC1Doc;
		}

		// cached page run info for image format
		public static void Add(String key, String documentKey, List<CachedDocument.PageGenRun> runs)
		{
			CacheDependency cd = new CacheDependency(null, new String[] { documentKey });
			HttpContext.Current.Cache.Insert(
				key,
				runs,
				cd,
				Cache.NoAbsoluteExpiration,
				TimeSpan.FromMinutes(30),
				CacheItemPriority.NotRemovable,
				null);
		}
		public static List<CachedDocument.PageGenRun> GetPageGenRuns(String key)
		{
			return HttpContext.Current.Cache.Get(key) as List<CachedDocument.PageGenRun>;
		}

		// threaded errors for all formats
		public static void Add(String key, ThreadedErrors te, HttpContext context)
		{
			context.Cache.Insert(
				key,
				te,
				null,
				Cache.NoAbsoluteExpiration,
				TimeSpan.FromHours(1),
				CacheItemPriority.High,
				null);
		}
		public static ThreadedErrors GetThreadedErrors(String key, HttpContext context)
		{
			return context.Cache.Get(key) as ThreadedErrors;
		}

		// page request queue for all formats
		public static void Add(String key, PageRequestQueue prq, HttpContext context)
		{
			context.Cache.Insert(
				key,
				prq,
				null,
				Cache.NoAbsoluteExpiration,
				TimeSpan.FromHours(1),
				CacheItemPriority.High,
				null);
		}
		public static PageRequestQueue GetPageRequestQueue(String key, HttpContext context)
		{
			return context.Cache.Get(key) as PageRequestQueue;
		}


		// to cache page images
		public static void Add(CachedPageImage cpi, String documentKey, String cachedDocumentPageKey)
		{
			// The image goes when either the document or that page generation's marker is removed,
			// and its file is then deleted.
			CacheDependency cd = new CacheDependency(null, new String[] { documentKey, cachedDocumentPageKey });
			HttpContext.Current.Cache.Insert(
				cpi.FilePath,
				cpi,
				cd,
				Cache.NoAbsoluteExpiration,
				Cache.NoSlidingExpiration,
				CacheItemPriority.NotRemovable,
				new CacheItemRemovedCallback(CachePageImageRemovedCallback));
		}

		public static CachedPageImage GetCachedPageImage(String key)
		{
			CachedPageImage cpi = HttpContext.Current.Cache.Get(key) as CachedPageImage;
			return cpi;
		}

		private static void CachePageImageRemovedCallback(string key, object value, CacheItemRemovedReason reason)
		{
			CachedPageImage cpi = value as CachedPageImage;
			Util.DeleteWorkFile(cpi.FilePath);
		}

		public static void Add(CachedC1d cc1d, String documentKey, HttpContext context)
		{
			CacheDependency cd = new CacheDependency(null, new String[] { documentKey });
			context.Cache.Insert(
				cc1d.FilePath,
				cc1d,
				cd,
				Cache.NoAbsoluteExpiration,
				Cache.NoSlidingExpiration,
				CacheItemPriority.NotRemovable,
				new CacheItemRemovedCallback(CachedC1dRemovedCallback));
		}

		private static void CachedC1dRemovedCallback(string key, object value, CacheItemRemovedReason reason)
		{
			CachedC1d cc1d = value as CachedC1d;
			// Waits at most one second for readers; if the lock is not won the file is left on
			// disk.
			if (cc1d.Lock.TryEnterWriteLock(1000))
			{
				try
				{
					Util.DeleteWorkFile(cc1d.FilePath);
				}
				finally
				{
					cc1d.Lock.ExitWriteLock();
				}
			}
		}

		// to keep track of which page's are done.
		public static void Add(String cachedDocumentPageKey, String documentKey, HttpContext context)
		{
			CacheDependency cd = new CacheDependency(null, new String[] { documentKey });
			context.Cache.Insert(
				cachedDocumentPageKey,
				cachedDocumentPageKey,
				cd,
				Cache.NoAbsoluteExpiration,
				Cache.NoSlidingExpiration,
				CacheItemPriority.NotRemovable,
				null);
		}

		// used to signal client
		public static void Remove(String key, HttpContext context)
		{
			context.Cache.Remove(key);
		}

	}

	/*
	 * This Helper class is used to generate a new cached document from a C1Report or C1Document.  Once started, the document is generated
	 * on a background thread.  All added pages are put in a zip queue, which is served by another background thread, all pages in that queue
	 * are written iun the background as zip file entries for the cached document's .zip file.
	 */
	internal class GenerateDoc 
	{
		/// <summary>
		/// Per-document state attached to the print document's UserData so the static event
		/// handlers can find it. A null entry in ToZipQueue is the stop signal for the zip thread.
		/// </summary>
		private class C1DocUserData
		{
			public readonly CachedDocumentInfo CachedDocInfo;
			public readonly String GeneratingDocumentKey;

			public readonly List<CachedPageData>  ToZipQueue = new List<CachedPageData>();
			public readonly EventWaitHandle ToZipQueueWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
			
			public C1DocUserData(CachedDocumentInfo cdocInfo, String generatingDocumentKey)
			{
				this.CachedDocInfo = cdocInfo;
				this.GeneratingDocumentKey = generatingDocumentKey;
			}
		}

		public static void StartGenerateDocument(ServiceCache scache, CachedDocumentInfo cdocInfo, C1.C1Report.C1Report rep, C1PrintDocument doc)
		{
			// Nothing to generate; no cache entries or threads are created.
			if (rep == null && doc == null)
				return;

			// get the key into cached pages that are in the process of being generated.
			C1DocUserData c1docUserData = new C1DocUserData(cdocInfo, KeyMaker.GeneratingDocumentKey(cdocInfo.CachedDoc.Key));

			// cache info if this document is being generated so can find info while it's going on.
			CachedGeneratingDocument cgd = new CachedGeneratingDocument(cdocInfo.CachedDoc.Key, doc, rep);
			// Registered before any thread starts, so status requests see the document as
			// generating right away.
			CacheHandler.Add(c1docUserData.GeneratingDocumentKey, cgd);

			// wire generating and generated events for C1Report and C1PrintDocument
			if (rep != null)
				doc = rep.C1DocumentInternal;

			// UserData must be set before the handlers are wired, since each one casts it back.
			doc.UserData = c1docUserData;
			doc.PageAdded += new PageEventHandler(GeneratingDocument_PageAdded);
			doc.PageChanged += new PageEventHandler(GeneratingDocument_PageChanged);
			doc.DocumentEnded += new EventHandler(GeneratingDocument_DocumentEnded);

			// A report raises progress itself; a bare print document raises it from the document.
			if (rep != null)
				rep.LongOperation += new LongOperationEventHandler(GeneratingDocument_LongOperation);
			else
				doc.LongOperation += new LongOperationEventHandler(GeneratingDocument_LongOperation);


			// thread for adding the generated pages to zip queue
			Thread addGeneratedPagesToZipThread = new Thread(ThreadStarter.Start);
			// The zip thread starts first so it is waiting before the first page is queued.
			addGeneratedPagesToZipThread.Start(new ThreadStarter.Params(cdocInfo.Context, AddGeneratedPagesToZipThread, c1docUserData, cdocInfo.CachedDoc.Key));


			// thread for generating the document
			Thread generateDocumentThread = new Thread(ThreadStarter.Start);
			generateDocumentThread.Start(new ThreadStarter.Params(cdocInfo.Context, GenerateDocument, ((rep != null) ? (Object)rep : (Object)doc), cdocInfo.CachedDoc.Key));
		}

		private static void AddGeneratedPagesToZipThread(Object o)
		{
			C1DocUserData c1docUserData = (C1DocUserData)o;
			List<CachedPageData> toZipQueue = c1docUserData.ToZipQueue;
			EventWaitHandle toZipQueueWaitHandle = c1docUserData.ToZipQueueWaitHandle;

			ServiceCache.LogMessage("ToZipPagesQueue Started.");
			// Queue items are consumed in order; only a null item ends the loop, so each normal
			// end and each failure must enqueue exactly one null.
			while (true)
			{
				// wait for something to do
				bool hasStuff;
				lock (toZipQueue)
				{
					hasStuff = toZipQueue.Count > 0;
				}
				
				// if there's nothing to do, wait one second for something to do.
				if (!hasStuff)
					toZipQueueWaitHandle.WaitOne(1000);

				// get the next thing to add in the queue... stop if we have a null page data.
				CachedPageData cpd = null;
				lock (toZipQueue)
				{
					if (toZipQueue.Count > 0)
					{
						cpd = toZipQueue[0];
						toZipQueue.RemoveAt(0);

						// null meands that we need to stop.
						if (cpd == null)
						{
							ServiceCache.LogMessage("ToZipPagesQueue ENDED!");
							break;
						}
					}
				}


				// add this page to the document.
				if (cpd != null)
				{
					String key = c1docUserData.CachedDocInfo.CachedDoc.Key;
					CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;

					// do NOT lock cdoc, because it could be in use if it is already being generated!
					cdoc.RetryAddCachedPageToZip(cpd, c1docUserData.CachedDocInfo.C1Doc, c1docUserData.CachedDocInfo.Context);
					ServiceCache.LogMessage("ToZipPagesQueue added page");
				}
			}
		}

		
		private static void GenerateDocument(Object doc)
		{
			try
			{
				if (doc is C1PrintDocument)
					((C1PrintDocument)doc).Generate(RefreshModeEnum.RefreshAll);
				else if (doc is C1.C1Report.C1Report)
					((C1.C1Report.C1Report)doc).Render();
			}
			catch
			{
				// put in a null entry into to zip queue to signal that we failed, but close anyway...
				C1DocUserData c1docUserData;
				if (doc is C1PrintDocument)
					c1docUserData = ((C1PrintDocument)doc).UserData as C1DocUserData;
				else
					c1docUserData = ((C1.C1Report.C1Report)doc).C1DocumentInternal.UserData as C1DocUserData;

				// The null stops the zip thread even on failure so it does not loop forever.
				lock(c1docUserData.ToZipQueue)
				{
					c1docUserData.ToZipQueue.Add(null);
					ServiceCache.LogMessage("GenerateDocument aborted");
					c1docUserData.ToZipQueueWaitHandle.Set();
				}

				CacheHandler.Remove(c1docUserData.GeneratingDocumentKey, c1docUserData.CachedDocInfo.Context);
				ServiceCache.LogMessage("Aborted generating document from cache: " + c1docUserData.GeneratingDocumentKey);

				// Rethrown after cleanup so the thread starter still sees the failure.
				throw;
			}
		}

		private static void GeneratingDocument_LongOperation(Object sender, LongOperationEventArgs e)
		{
			ServiceCache.LogMessage("Long op, complete: " + (e.Complete * 100).ToString());
			int percentDone = (int)Math.Round(e.Complete * 100);
			C1DocUserData c1docUserData;
			if (sender is C1PrintDocument)
				c1docUserData = ((C1PrintDocument)sender).UserData as C1DocUserData;
			else
			{
				c1docUserData = ((C1.C1Report.C1Report)sender).C1DocumentInternal.UserData as C1DocUserData;
				// A report can report zero on its own progress event; the internal document's
				// progress is used instead.
				if (percentDone == 0)
				{
					percentDone = (int)Math.Round(((C1.C1Report.C1Report)sender).C1DocumentInternal.GeneratingComplete * 100);
				}
			}

			// update status in cache
			CachedGeneratingDocument cgd = CacheHandler.GetGeneratingDocument(c1docUserData.GeneratingDocumentKey, c1docUserData.CachedDocInfo.Context);
			c1docUserData.CachedDocInfo.CachedDoc.SetPercentComplete(percentDone);
		}

		/// <summary>
		/// Only pages the request queue agrees to add are rendered, which avoids caching the same
		/// page generation twice.
		/// </summary>
		private static void AddGeneratedPage(C1PrintDocument doc, C1DocUserData c1docUserData, int pageIndex, int generation)
		{
			// possibly add page to generated pages zip file
			if (PageRequestQueue.AddingCachedPage(c1docUserData.CachedDocInfo.Context, c1docUserData.CachedDocInfo.CachedDoc.Key, pageIndex, generation))
			{
				CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;

				CachedPageData cpd = CachedPageData.Make(cdoc, doc, pageIndex, c1docUserData.CachedDocInfo.Context);

				// add this page to the zip queue...
				lock(c1docUserData.ToZipQueue)
				{
					c1docUserData.ToZipQueue.Add(cpd);
					c1docUserData.ToZipQueueWaitHandle.Set();
				}
				ServiceCache.LogMessage("added generated page " + pageIndex.ToString());
			}
		}

		private static void GeneratingDocument_PageAdded(C1PrintDocument sender, PageEventArgs e)
		{
			// cache this page...

			int pageIndex = e.Page.Index;
			ServiceCache.LogMessage("Page added " + pageIndex.ToString());

			C1PrintDocument doc = sender;
			C1DocUserData c1docUserData = doc.UserData as C1DocUserData;
			CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;

			// create a PageInfo entry for cache document...
			C1Page page = doc.Pages[pageIndex];
			// Page size and margins are stored in cdoc.Dpi pixels, converted from twips.
			SizeD sizeD = new SizeD(doc.FromRU(page.ResolvedPage.FullWidth, UnitTypeEnum.Twip, cdoc.Dpi), doc.FromRU(page.ResolvedPage.FullHeight, UnitTypeEnum.Twip, cdoc.Dpi));
			OffsetsD marginsD = doc.FromRU(page.ResolvedInfo.PageMargins, UnitTypeEnum.Twip, cdoc.Dpi, cdoc.Dpi);
			CachedDocument.PageInfo pageInfo = new CachedDocument.PageInfo(sizeD, marginsD);
			// The count bump and the append happen under one lock so readers never see a count
			// ahead of PageInfos.
			lock (cdoc.SyncRoot)
			{
				// bump page count if we just added a page
				cdoc.IncreaseCurrentPageCount();

				cdoc.PageInfos.Add(pageInfo);
			}

			// add pages that are queued in the page request queue...
			int[] pagesQueued = PageRequestQueue.GetQueuedPages(c1docUserData.CachedDocInfo.Context, c1docUserData.CachedDocInfo.CachedDoc.Key);
			foreach (int pi in pagesQueued)
			{
				// Only requested pages that already exist are rendered; later ones wait for their
				// own event.
				if (pi <= pageIndex)
					AddGeneratedPage(doc, c1docUserData, pi, pageInfo.Generation);
			}
		}

		private static void GeneratingDocument_PageChanged(C1PrintDocument sender, PageEventArgs e)
		{
			// change page in cache (keep current page, but remove cached copy from saved pages zip...)
			// may require re-caching this page in case they re-bookmark their way to the same page.

			int pageIndex = e.Page.Index;
			ServiceCache.LogMessage("Page changed " + pageIndex.ToString());

			C1PrintDocument doc = sender;
			C1DocUserData c1docUserData = doc.UserData as C1DocUserData;
			CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;

			// fetch the page info so can increment generation...
			CachedDocument.PageInfo pageInfo;
			lock(cdoc.SyncRoot)
			{
				pageInfo = cdoc.PageInfos[e.Page.Index];
			}

			// bump page's generation count because it changed...
			pageInfo.IncrementGeneration();

			// possibly add page in cache (make sure door is open, but remove cached copy from saved pages zip...)
			// (might be lined up in page request queue...)
			int[] pagesQueued = PageRequestQueue.GetQueuedPages(c1docUserData.CachedDocInfo.Context, c1docUserData.CachedDocInfo.CachedDoc.Key);
			foreach (int pi in pagesQueued)
			{
				if (pi <= pageIndex)
					AddGeneratedPage(doc, c1docUserData, pi, pageInfo.Generation);
			}
		}

		private static void GeneratingDocument_DocumentEnded(object sender, EventArgs e)
		{
			ServiceCache.LogMessage("GeneratingDocument_DocumentEnded");
			// cache document ended - remove the generation marker

			C1PrintDocument doc = (C1PrintDocument)sender;
			C1DocUserData c1docUserData = doc.UserData as C1DocUserData;
			CachedDocument cdoc = c1docUserData.CachedDocInfo.CachedDoc;
			int[] pagesQueued = PageRequestQueue.GetQueuedPages(c1docUserData.CachedDocInfo.Context, cdoc.Key);
			foreach (int pageIndex in pagesQueued)
			{
				// Queued indexes outside the final page count are skipped.
				if (pageIndex >= 0 && pageIndex < doc.Pages.Count)
					AddGeneratedPage(doc, c1docUserData, pageIndex, cdoc.PageInfos[pageIndex].Generation);
			}


			// Every remaining page not yet cached for its current generation is cached, so the
			// finished document is complete.
			for (int i = 0 ; i < doc.Pages.Count ; ++i)
			{
				int gen = cdoc.PageInfos[i].Generation;
				if (!PageRequestQueue.IsPageCached(c1docUserData.CachedDocInfo.Context, cdoc.Key, i, gen))
					AddGeneratedPage(doc, c1docUserData, i, gen);
			}



			// Queued only after all pages, so the zip thread writes them all before it stops.
			lock(c1docUserData.ToZipQueue)
			{
				// inform zip thread to end after it has added all the pages...
				c1docUserData.ToZipQueue.Add(null);
				ServiceCache.LogMessage("GeneratingDocument_DocumentEnded");
				c1docUserData.ToZipQueueWaitHandle.Set();
			}

			// Built before the generating marker goes, so clients see the outline by the time
			// generation appears finished.
			DocumentOutline outline = Util.MakeDocumentOutline(doc, cdoc.Key);
			lock (cdoc.SyncRoot)
			{
				// keep outline on cached document so can send to clients...
				cdoc.Outline = outline;
				cdoc.SetPercentComplete(100);
			}

			CacheHandler.Remove(c1docUserData.GeneratingDocumentKey, c1docUserData.CachedDocInfo.Context);
			ServiceCache.LogMessage("Removed generating document from cache: " + c1docUserData.GeneratingDocumentKey);
			// Runs after the marker is removed.
			cdoc.CacheC1d(doc, c1docUserData.CachedDocInfo.Context);
		}
	}



	#endregion
}
