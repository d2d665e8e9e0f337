/*
 * Defines the report service that the viewer calls to get document status, page images, HTML
 * markup, outlines, search results and exports. Most operations come in two overloads. One names
 * the report by file name and report name. The other takes a document key, which GetDocumentKey
 * derives from that same pair. Export returns the exported bytes, while ExportToFile returns a
 * string.
 */
using C1.Web.UI.Controls.C1Report.ReportService;

namespace C1.Web.UI.Controls.C1Report
{
	public interface IC1WebReportService
	{
		DocumentStatus GetDocumentStatus(string fileName, string reportName, string cookie);
		DocumentStatus GetDocumentStatus(string documentKey, string cookie);
		string GetDocumentKey(string fileName, string reportName);
		PageImagesMarkup GetPageImagesMarkup(string fileName, string reportName, int dpi, int zoom, int[] pageIndices, bool getImagesOnly);
		PageImagesMarkup GetPageImagesMarkup(string documentKey, int dpi, int zoom, int[] pageIndices, bool getImagesOnly);
		string GetUnpagedHtmlMarkup(string fileName, string reportName);
		string GetUnpagedHtmlMarkup(string documentKey);
		string GetPageHtmlMarkup(string fileName, string reportName, int pageIndex);
		string GetPageHtmlMarkup(string documentKey, int pageIndex);
		DocumentOutline GetDocumentOutline(string fileName, string reportName);
		DocumentOutline GetDocumentOutline(string documentKey);

		SearchResults SearchText(string fileName, string reportName, string query, bool caseSensitive, bool useRegExp);
		SearchResults SearchText(string documentKey, string query, bool caseSensitive, bool useRegExp);

		byte[] GetPageImage(string fileName, string reportName, int dpi, int zoom, int pageIndex, bool printTarget);
		byte[] GetPageImage(string documentKey, int dpi, int zoom, int pageIndex, bool printTarget);
		byte[] Export(string documentKey, string format);
		string ExportToFile(string documentKey, string format);
		/// <summary>
		/// Only the file name and report name form exists here. There is no document key overload
		/// for this check.
		/// </summary>
		bool HasCachedDocument(string fileName, string reportName);

		void OnDocumentChanged(object newDocument);
	}
}
