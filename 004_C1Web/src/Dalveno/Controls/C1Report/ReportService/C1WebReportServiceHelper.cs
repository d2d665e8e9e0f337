using System;
using System.Web;
using System.Diagnostics;

#if MODULE
namespace C1.Web.Dalveno.Controls.C1Report.ReportService
#else
#if CLIENTONLY
namespace C1.Web.Dalveno.Controls.C1Report.ReportService
#else
namespace C1.Web.UI.Controls.C1Report.ReportService
#endif
#endif
{
	public class C1WebReportServiceHelper : IC1WebReportService
	{
		ServiceCache _cache;

		public C1WebReportServiceHelper(object document, ReportCache cache, ViewType viewType, string workDir, string workUrl)
		{
			if (!System.IO.Directory.Exists(workDir)) System.IO.Directory.CreateDirectory(workDir);
			_cache = new ServiceCache(document, cache, workDir, workUrl);
			_cache.ViewType = viewType;
		}

		private C1WebReportServiceHelper(CachedDocument cdoc)
		{
			_cache = new ServiceCache(null, null, cdoc.WorkDir, cdoc.WorkUrl);
			_cache.ViewType = cdoc.ViewType;
		}

		public static C1WebReportServiceHelper MakeHelper(string documentKey)
		{
			CachedDocument cdoc = CachedDocument.GetCachedDocument(documentKey);
			if (cdoc == null) return null;
			C1WebReportServiceHelper res = new C1WebReportServiceHelper(cdoc);
			return res;
		}

		#region IWebC1ReportService Members

		public void Dispose()
		{
		}

		public DocumentStatus GetDocumentStatus(string fileName, string reportName, string cookie)
		{
			DocumentStatus res =  _cache.GetDocumentStatus(fileName, reportName, cookie);
			return res;
		}

		public DocumentStatus GetDocumentStatus(string documentKey, string cookie)
		{
			DocumentStatus res = _cache.GetDocumentStatus(documentKey, cookie);
			return res;
		}

		public string GetDocumentKey(string fileName, string reportName)
		{
			return _cache.GetDocumentKey(fileName, reportName);
		}

		public PageImagesMarkup GetPageImagesMarkup(string fileName, string reportName, int dpi, int zoom, int[] pageIndices, bool getImagesOnly)
		{
			PageImagesMarkup res = _cache.GetPageImagesMarkup(fileName, reportName, CalcZoomedDpi(dpi, ref zoom), pageIndices, getImagesOnly);
			if (res == null)
			{
				res = new PageImagesMarkup();
				res.error = "could not load document";
			}
			else
			{ res.zoom = zoom; }
			return res;
		}

		public PageImagesMarkup GetPageImagesMarkup(string documentKey, int dpi, int zoom, int[] pageIndices, bool getImagesOnly)
		{
			PageImagesMarkup res = _cache.GetPageImagesMarkup(documentKey, CalcZoomedDpi(dpi, ref zoom), pageIndices, getImagesOnly);
			if (res == null)
			{
				res = new PageImagesMarkup();
				res.error = "could not load document";
			}
			else
			{ res.zoom = zoom; }
			return res;
		}

		private int CalcZoomedDpi(int dpi, ref int zoom)
		{
			dpi = Math.Max(Math.Min(dpi, 1000), 20);
			zoom = Math.Max(Math.Min(zoom, 1000), 10);
			return (int)Math.Round((double)(dpi * zoom / 100.0f));
		}

		[Conditional("DEBUG")]
		private void DebugVerifyMarkup(PageImagesMarkup markup)
		{
		}

		public string GetUnpagedHtmlMarkup(string fileName, string reportName)
		{
			return _cache.GetUnpagedHtmlMarkup(fileName, reportName);
		}

		public string GetUnpagedHtmlMarkup(string documentKey)
		{
			return _cache.GetUnpagedHtmlMarkup(documentKey);
		}

		public string GetPageHtmlMarkup(string fileName, string reportName, int pageIndex)
		{
			return _cache.GetPageHtmlMarkup(fileName, reportName, pageIndex);
		}

		public string GetPageHtmlMarkup(string documentKey, int pageIndex)
		{
			return _cache.GetPageHtmlMarkup(documentKey, pageIndex);
		}

		public DocumentOutline GetDocumentOutline(string fileName, string reportName)
		{
			DocumentOutline res = _cache.GetDocumentOutline(fileName, reportName);
			if (res == null) res = new DocumentOutline();
			return res;
		}

		public DocumentOutline GetDocumentOutline(string documentKey)
		{
			DocumentOutline res = _cache.GetDocumentOutline(documentKey);
			if (res == null) res = new DocumentOutline();
			return res;
		}

		public SearchResults SearchText(string fileName, string reportName, string query, bool caseSensitive, bool useRegExp)
		{
			SearchResults res = _cache.SearchText(fileName, reportName, query, caseSensitive, useRegExp);
			return res;
		}

		public SearchResults SearchText(string documentKey, string query, bool caseSensitive, bool useRegExp)
		{
			SearchResults res = _cache.SearchText(documentKey, query, caseSensitive, useRegExp);
			return res;
		}

		public byte[] GetPageImage(string fileName, string reportName, int dpi, int zoom, int pageIndex, bool printTarget)
		{
			fileName = HttpContext.Current.Server.MapPath(fileName);
			byte[] res =  _cache.GetPageImage(fileName, reportName, CalcZoomedDpi(dpi, ref zoom), pageIndex, printTarget);
			return res;
		}

		public byte[] GetPageImage(string documentKey, int dpi, int zoom, int pageIndex, bool printTarget)
		{
			byte[] res = _cache.GetPageImage(documentKey, CalcZoomedDpi(dpi, ref zoom), pageIndex, printTarget);
			return res;
		}

		public byte[] Export(string documentKey, string format)
		{
			return new byte[0];
		}

		public string ExportToFile(string documentKey, string format)
		{
			return _cache.ExportToFile(documentKey, format);
		}

		public bool HasCachedDocument(string fileName, string reportName)
		{
			return _cache.HasCachedDocument(fileName, reportName);
		}

		public void OnDocumentChanged(object newDocument)
		{
			_cache.OnDocumentChanged(newDocument);
		}

		#endregion
	}
}
