/*
 * Serves one report viewer's requests against cached report documents. Each public call resolves a
 * CachedDocument, either from a file and report name or from a document key, and hands it to a
 * private overload that does the work. That overload turns any exception into an error field on
 * the returned status, outline, search results or page markup. The object holds the current
 * document, the ReportCache settings, the view type, and a work directory and URL, and it creates
 * the directory on construction. Page images are fetched in a retry loop, and status lookups by
 * file name add a diagnosis of why loading failed.
 */
using System;
namespace C1.Web.UI.Controls.C1Report.ReportService
{
	internal class ServiceCache
	{

		internal const int c_fileTimeoutMsec = 5000;
		internal const int c_fileWaitMsec = 456;
		internal const string c_imageExt = ".png";

		/// <summary>
		/// Kept in step with c_imageExt: both name PNG, so the format and the extension agree.
		/// </summary>
		private readonly System.Drawing.Imaging.ImageFormat c_imageFmt = System.Drawing.Imaging.ImageFormat.Png;

		private object _document;
		private ReportCache _reportCache;
		private ViewType _viewType;
		private string _workDir;
		private string _workUrl;

		public ServiceCache(object document, ReportCache reportCache, string workDir, string workUrl)
		{
			_document = document;
			_reportCache = reportCache;
			_workDir = workDir;
			_workUrl = workUrl;

			// CreateDirectory also makes any missing parent directories, so a nested work path is
			// usable on first construction.
			if (!System.IO.Directory.Exists(_workDir))
				System.IO.Directory.CreateDirectory(_workDir);
		}

		public object Document
		{
			get
			{
				return _document;
			}
		}

		public ReportCache ReportCache
		{
			get
			{
				return _reportCache;
			}

		}

		public ViewType ViewType
		{
			get
			{
				return _viewType;

			}
			set
			{
				_viewType = value;
			}
		}

		public string WorkDir
		{
			get
			{
				return _workDir;
			}
		}

		public string WorkUrl
		{
			get
			{
				return _workUrl;
			}
		}

		public static void LogMessage(string msg)
		{
		}

		public static void LogWarning(string msg)
		{
		}

		public static void LogError(string msg)
		{
		}

		public void OnDocumentChanged(object document)
		{
			_document = document;
		}

		/// <summary>
		/// Only looks the key up with CacheHandler and loads nothing, unlike the file-name
		/// overloads below that go through CachedDocument.GetCachedDocument(this, ...). The key is
		/// built from both names, the ShareBetweenSessions setting and the current HttpContext.
		/// </summary>
		public bool HasCachedDocument(string fileName, string reportName)
		{
			string documentKey = KeyMaker.CachedDocumentKey(
				fileName, 
				reportName, 
				_reportCache.ShareBetweenSessions,
				System.Web.HttpContext.Current);

			CachedDocument cdoc = CacheHandler.GetCachedDocument(documentKey);

			return cdoc != null;
		}

		/// <summary>
		/// Builds the same key that HasCachedDocument looks up; it can be passed to the key-based
		/// overloads below.
		/// </summary>
		public string GetDocumentKey(string fileName, string reportName)
		{
			string documentKey = KeyMaker.CachedDocumentKey(
				fileName, 
				reportName, 
				_reportCache.ShareBetweenSessions,
				System.Web.HttpContext.Current);

			return documentKey;
		}

		/// <summary>
		/// When no status comes back, the error text is chosen by precedence. The generic "Unable
		/// to load report" text is replaced by any error GetCachedDocument reported, and that in
		/// turn by a missing-file or missing-report message from the checks below. For example, a
		/// fileName pointing at no existing file yields "Report definition file '...' not found."
		/// whatever else was reported.
		/// </summary>
		public DocumentStatus GetDocumentStatus(string fileName, string reportName, string cookie)
		{
			string error = "";
			CachedDocument cdoc = CachedDocument.GetCachedDocument(this, fileName, reportName, ref error);

			DocumentStatus ds = this.GetDocumentStatus(cdoc, cookie);
			if (ds == null)
			{
				ds = new DocumentStatus();

				string serverError = string.Format(
					System.Globalization.CultureInfo.InvariantCulture,
					"Unable to load report. FileName: {0}, ReportName: {1}",
					System.IO.Path.GetFileName(fileName),
					reportName);

				if (!string.IsNullOrEmpty(error))
					serverError = error;

				// Check to see if report file exists
				try
				{
					// Any exception while probing the file or its report list is swallowed and
					// leaves the earlier message in place.
					if (!System.IO.File.Exists(fileName))
					{
						serverError = string.Format(
							System.Globalization.CultureInfo.InvariantCulture,
							"Report definition file '{0}' not found.",
							System.IO.Path.GetFileName(fileName));
					}
					else
					{
						// Check report exists in file
						string[] reports = C1.C1Report.C1Report.GetReportList(fileName);
						// A null or empty report list gives no override; the name test is an
						// exact, case-sensitive equality checked against every entry.
						if (reports != null && reports.Length > 0)
						{
							bool reportFound = false;
							for (int i = 0; i < reports.Length; i++)
							{
								if (reports[i] == reportName)
									reportFound = true;
							}

							if (!reportFound)
							{
								serverError = string.Format(
									System.Globalization.CultureInfo.InvariantCulture,
									"Cannot find report '{0}' in report definition file '{1}'.",
									reportName,
									System.IO.Path.GetFileName(fileName));
							}
						}
					}
				}
				catch (System.Exception)
				{
				}

				ds.error = serverError;
			}

			return ds;
		}

		/// <summary>
		/// A key that is not in the cache yields null here, without the diagnosis the file-name
		/// overload performs.
		/// </summary>
		public DocumentStatus GetDocumentStatus(string documentKey, string cookie)
		{
			CachedDocument cdoc = CachedDocument.GetCachedDocument(documentKey);

			return this.GetDocumentStatus(cdoc, cookie);
		}

		/// <summary>
		/// Returning null for a missing document lets the file-name overload tell "not loaded"
		/// apart from a status carrying an error from the document itself.
		/// </summary>
		private DocumentStatus GetDocumentStatus(CachedDocument cdoc, string cookie)
		{
			try
			{
				if (cdoc == null)
					return null;

				return cdoc.GetDocumentStatus(cookie);
			}
			catch (Exception ex)
			{
				return new DocumentStatus()
				{
					error = ex.Message
				};
			}
		}

		public PageImagesMarkup GetPageImagesMarkup(
            string fileName, 
            string reportName,
			int dpi, 
			int[] pageIndices,
            bool noTextMarkup)
		{
			string error = "";

			CachedDocument cdoc = CachedDocument.GetCachedDocument(this, fileName, reportName, ref error);

			return this.GetPageImagesMarkup(cdoc, dpi, pageIndices, noTextMarkup);
		}

		public PageImagesMarkup GetPageImagesMarkup(
			string documentKey, 
			int dpi, 
			int[] pageIndices,
            bool noTextMarkup)
		{
			CachedDocument cdoc = CachedDocument.GetCachedDocument(documentKey);

			return this.GetPageImagesMarkup(cdoc, dpi, pageIndices, noTextMarkup);
		}

		/// <summary>
		/// Any exception ends up in result.error instead of propagating, including one raised at
		/// cdoc.Key when no document was found.
		/// </summary>
		private PageImagesMarkup GetPageImagesMarkup(
			CachedDocument cdoc,
			int dpi, 
			int[] pageIndices,
            bool noTextMarkup)
		{
			PageImagesMarkup result = new PageImagesMarkup();

			try
			{
				result.documentKey = cdoc.Key;

				if (pageIndices.Length > 0)
				{
					// Scale factor from the document's own resolution to the requested one: 144
					// dpi requested over a 96 dpi document gives 1.5.
					double steps = (double)dpi / (double)cdoc.Dpi;

					System.Collections.Generic.List<PageImageMarkup> lst = cdoc.GetPagesFromZip(
						new System.Collections.Generic.List<int>(pageIndices),
						steps,
						dpi,
						noTextMarkup,
						false);

					result.pages = lst.ToArray();
				}
				else
				{
					// An empty index array returns no pages without calling GetPagesFromZip.
					result.pages = new PageImageMarkup[0];
				}

				// Retrieves errors recorded under this document key, such as those ThreadStarter
				// pushes when work on a background thread throws.
				result.error = ThreadedErrors.PopErrors(cdoc.Key);
			}
			catch (Exception e)
			{
				result.error = e.Message;
			}

			return result;
		}

		public string GetUnpagedHtmlMarkup(string fileName, string reportName)
		{
			return "GetUnpagedHtmlMarkup(string fileName, string reportName) is not yet supported";
		}

		public string GetUnpagedHtmlMarkup(string documentKey)
		{
			return "GetUnpagedHtmlMarkup(string documentKey) is not yet supported";
		}

		public string GetPageHtmlMarkup(string fileName, string reportName, int pageIndex)
		{
			return "GetPageHtmlMarkup(string fileName, string reportName, int pageIndex) is not yet supported";
		}

		public string GetPageHtmlMarkup(string documentKey, int pageIndex)
		{
			return "GetPageHtmlMarkup(string documentKey, int pageIndex) is not yet supported";
		}

		public DocumentOutline GetDocumentOutline(string fileName, string reportName)
		{
			string error = "";
			CachedDocument cdoc = CachedDocument.GetCachedDocument(this, fileName, reportName, ref error);

			return this.GetDocumentOutline(cdoc);
		}

		public DocumentOutline GetDocumentOutline(string documentKey)
		{
			CachedDocument cdoc = CachedDocument.GetCachedDocument(documentKey);

			return this.GetDocumentOutline(cdoc);
		}

		private DocumentOutline GetDocumentOutline(CachedDocument cdoc)
		{
			try
			{
				return cdoc.Outline;
			}
			catch (Exception ex)
			{
				return new DocumentOutline()
				{
					error = ex.Message
				};
			}
		}

		public SearchResults SearchText(
			string fileName,
			string reportName,
			string query,
			bool caseSensitive,
			bool useRegExp)
		{
			string error = "";
			CachedDocument cdoc = CachedDocument.GetCachedDocument(this, fileName, reportName, ref error);

			return this.SearchText(cdoc, query, caseSensitive, useRegExp);
		}

		public SearchResults SearchText(
			string documentKey,
			string query,
			bool caseSensitive,
			bool useRegExp)
		{
			CachedDocument cdoc = CachedDocument.GetCachedDocument(documentKey);

			return this.SearchText(cdoc, query, caseSensitive, useRegExp);
		}

		private SearchResults SearchText(
			CachedDocument cdoc,
			string query,
			bool caseSensitive,
			bool useRegExp)
		{
			try
			{
				return cdoc.SearchText(
					query,
					caseSensitive,
					useRegExp);
			}
			catch (Exception ex)
			{
				return new SearchResults()
				{
					error = ex.Message
				};
			}

		}

		public byte[] GetPageImage(string fileName, string reportName, int dpi, int pageIndex, bool printTarget)
		{
			// The lookup is wrapped in a delegate so the shared loop can repeat it until a
			// document appears.
			GetCachedDocument gcd = delegate()
			{
				string error = "";
				return CachedDocument.GetCachedDocument(this, fileName, reportName, ref error);
			};

			return this.GetPageImage(gcd, dpi, pageIndex, printTarget);
		}

		public byte[] GetPageImage(string documentKey, int dpi, int pageIndex, bool printTarget)
		{
			GetCachedDocument gcd = delegate()
			{
				return CachedDocument.GetCachedDocument(documentKey);
			};

			return this.GetPageImage(gcd, dpi, pageIndex, printTarget);
		}

		private delegate CachedDocument GetCachedDocument();

		/// <summary>
		/// Polls for about a minute. Each pass loads the document if it is still null, asks it for
		/// the image, and on a null image or any exception sleeps 1000 ms. totalTime runs 0, 1000,
		/// … 59000, so there are at most 60 attempts before null is returned. Once found, the same
		/// document is reused on later passes.
		/// </summary>
		private byte[] GetPageImage(GetCachedDocument getCachedDocument, int dpi, int pageIndex, bool printTarget)
		{
			try
			{
				int totalTime = 0;
				CachedDocument cdoc = null;

				while (totalTime < 60000)
				{
					try
					{
						// Try to load the document
						if (cdoc == null)
							cdoc = getCachedDocument();

						if (cdoc != null)
						{
							byte[] pageImg = cdoc.GetPageImage(dpi, pageIndex, printTarget);
							if (pageImg != null)
								return pageImg;
						}
					}
					catch
					{
					}

					// Wait 1 second and try again
					System.Threading.Thread.Sleep(1000);
					totalTime += 1000;
				}

				return null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Key-based only: an unknown key returns the result of CachedDocument.ExportToFileError
		/// instead of null or an exception.
		/// </summary>
		public string ExportToFile(string documentKey, string format)
		{
			CachedDocument cdoc = CachedDocument.GetCachedDocument(documentKey);

			if (cdoc != null)
				return cdoc.ExportToFile(format);

			return CachedDocument.ExportToFileError(
				"could not load document");
		}
	}
}
