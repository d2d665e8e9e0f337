using System;
using C1.Web.UI;
using C1.Web.UI.Controls.C1Report.ReportService;

namespace C1.Web.UI.Controls.C1Report
{
	/* Classes used for markup during communications with the client running the script. */

	/// <summary>
	/// The status of a document being generated in the cache.
	/// </summary>
	public class DocumentStatus
    {
		// document key...
		[Json(true)]
        public string documentKey;
		[Json(true)]
        public string[] exportFormats;
		[Json(true)]
		public bool isGenerating;
		[Json(true)]
        public GeneratingState state;
		[Json(true)]
		public int percentComplete;
		[Json(true)]
		public string name;
		[Json(true)]
		public DateTime created;
		[Json(true)]
		public int pageCount;
		[Json(true)]
		public ViewType type;
		/// <summary>
		/// Width and height of the page, sent with the document status.
		/// </summary>
		[Json(true)]
		public int w;
		[Json(true)]
		public int h;
		/// <summary>
		/// Indexes of pages whose content changed, so the client can reload them.
		/// </summary>
		[Json(true)]
		public int[] changedPages;
		[Json(true)]
		public PageRangeSizeInfo[] pageSizes;
		/// <summary>
		/// Opaque value the client sends back with later requests.
		/// </summary>
		[Json(true)]
		public string cookie;
		[Json(true)]
		public string error;
    }


	/// <summary>
	/// Contains information about a C1Report or C1Document instance currently being rendered in the cache.
	/// </summary>
	public class PageImagesMarkup
	{
		[Json(true)]
		public bool isGenerating;
		[Json(true)]
		public string documentKey;
		[Json(true)]
		public PageImageMarkup[] pages;
		[Json(true)]
		public int zoom;
		[Json(true)]
		public string error;
	}


	/// <summary>
	/// Contains information about the images of a particular page.
	/// </summary>
	public class PageImageMarkup
	{
		/// <summary>
		/// The zero based index of the page.
		/// </summary>
		[Json(true)]
		public int idx;
		[Json(true)]
		public int w;
		[Json(true)]
		public int h;
		[Json(true)]
		public string imageUrl;
		[Json(true)]
		public TextRunMarkup[] texts;
	}


	/// <summary>
	/// Contains information about a repeated run of text on the page.
	/// </summary>
	public class TextRunMarkup
	{
		[Json(true)]
		public int x;
		[Json(true)]
		public int y;
		[Json(true)]
		public int w;
		[Json(true)]
		public int h;
		/// <summary>
		/// Parallel position arrays; their pairing with ix is defined by the client script.
		/// </summary>
		[Json(true)]
		public int[] p;
		[Json(true)]
		public int[] ix;
		[Json(true)]
		public string text;
	};



	/// <summary>
	/// Contains an entry in the document outline hierarchy.
	/// </summary>
	public class OutlineEntry
	{
		[Json(true)]
		public string text;
		/// <summary>
		/// Zero-based page index the entry points to.
		/// </summary>
		[Json(true)]
		public int p;
		[Json(true)]
		public OutlineEntry[] oes;
	}
	/// <summary>
	/// Contains the document outline hierarchy.
	/// </summary>
	public class DocumentOutline
	{
		[Json(true)]
		public string documentKey;
		[Json(true)]
		public bool isGenerating;
		[Json(true)]
		public OutlineEntry[] oes;
		[Json(true)]
		public string error;
	}


	/// <summary>
	/// Contains a search result.
	/// </summary>
	public class SearchResults
	{
		[Json(true)]
		public string documentKey;
		[Json(true)]
		public bool isGenerating;
		[Json(true)]
		public string query;
		[Json(true)]
		public int count;
		[Json(true)]
		public SearchEntry[] ses;
		[Json(true)]
		public string error;
	}
	/// <summary>
	/// Contains information about a search in a document.
	/// </summary>
	public class SearchEntry
	{
		[Json(true)]
		public string text;
		[Json(true)]
		public int p;
		[Json(true)]
		public TextRunMarkup[] tr;
	}

	/// <summary>
	/// Pages s through e share the size w by h, so equal sizes are sent once for a whole range.
	/// </summary>
	public class PageRangeSizeInfo
	{
		[Json(true)]
		public int s;
		[Json(true)]
		public int e;
		[Json(true)]
		public int w;
		[Json(true)]
		public int h;
	}
}
