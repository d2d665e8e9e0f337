using System;

namespace C1.Web.UI.Controls.C1Report {
	public class DocumentStatus {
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
		[Json(true)]
		public int w; // width of a page
		/// <summary>
		/// Both are pixel values ready to use as CSS sizes.
		/// </summary>
		[Json(true)]
		public int h; // height of a page - both w and h: pastable directly into css(!)
		[Json(true)]
		public int[] changedPages;
		/// <summary>
		/// Page size per range of page indexes, s to e, instead of one size per page.
		/// </summary>
		[Json(true)]
		public PageRangeSizeInfo[] pageSizes;
		[Json(true)]
		public string cookie = null;
		[Json(true)]
		public string error = null;
	}

	public class PageImagesMarkup {
		[Json(true)]
		public bool isGenerating;
		[Json(true)]
		public string documentKey;
		[Json(true)]
		public PageImageMarkup[] pages;
		[Json(true)]
		public int zoom;
		[Json(true)]
		public string error = null;
	}

	public class PageImageMarkup {
		[Json(true)]
		public int idx; // page index
		[Json(true)]
		public int w; // width of a page
		[Json(true)]
		public int h; // height of a page - both w and h: pastable directly into css(!)
		[Json(true)]
		public string imageUrl; // image (=> gfx)
		[Json(true)]
		public TextRunMarkup[] texts;
	}

	public class TextRunMarkup {
		[Json(true)]
		public int x;
		[Json(true)]
		public int y;
		[Json(true)]
		public int w;
		[Json(true)]
		public int h;
		/// <summary>
		/// Flat list of x,y pairs, two ints per adjustment.
		/// </summary>
		[Json(true)]
		public int[] p; // a tuple (x,y) for each pos adjustment
		[Json(true)]
		public int[] ix; // a tuple (next, this) list of indicees in the next array(!) element where the next word should be displayed instead of the previous.
		[Json(true)]
		public string text;
	}

	public class OutlineEntry {
		[Json(true)]
		public string text;
		[Json(true)]
		public int p;
		[Json(true)]
		public OutlineEntry[] oes;
	}

	public class DocumentOutline {
		[Json(true)]
		public string documentKey;
		[Json(true)]
		public bool isGenerating;
		[Json(true)]
		public OutlineEntry[] oes;
		[Json(true)]
		public string error = null;
	}

	public class SearchResults {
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
		public string error = null;
	}

	public class SearchEntry {
		[Json(true)]
		public string text;
		/// <summary>
		/// Page index of the match; tr holds its text runs for highlighting.
		/// </summary>
		[Json(true)]
		public int p;
		[Json(true)]
		public TextRunMarkup[] tr;
	}

	// used in DocumentStatus
	public class PageRangeSizeInfo {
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
