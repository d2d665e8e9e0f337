/*
 * A serializable snapshot of one page: its index, size and generation copied from the document's
 * PageInfo, its text runs, and its drawing as EMF+ metafile bytes. GenerateDoc's event handlers
 * call Make on the generating thread and queue the result, and the consumer thread passes it to
 * CachedDocument.RetryAddCachedPageToZip.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using C1.C1Preview;
using C1.C1Preview.Util;
using System.Windows.Forms;

namespace C1.Web.UI.Controls.C1Report.ReportService {
	[Serializable()]
	class CachedPageData {
		public int PageIndex = -1;
		public SizeD Size = SizeD.Empty;
		public byte[] MetafileData = null;
		public List<TextWordsRunInfo> TextRunInfos = null;
		public int Generation = 0;

		// generate metadata for a given page.
		// this function should be called when doc.Generate() is running:
		public static CachedPageData Make(CachedDocument cdoc,
			  C1PrintDocument c1doc,
			  int pageIndex,
			  HttpContext context) {

			CachedPageData ret;
			CachedDocument.PageInfo pi;
			lock (cdoc.SyncRoot) {
				// PageInfos is read under SyncRoot because the PageAdded handler appends to it
				// under the same lock; the index must already have an entry.
				pi = cdoc.PageInfos[pageIndex];
			}
			CachedDocument c = cdoc;
			ret = new CachedPageData();
			ret.PageIndex = pageIndex;
			ret.Size = pi.Size;
			ret.Generation = pi.Generation;
			// cache text data:
			bool withTextData = false;
			// Text runs are measured at the cached document's Dpi, with words split at spaces.
			ret.TextRunInfos = c1doc.Pages[pageIndex].GetTextRunInfos(cdoc.Dpi, new char[] { ' ' });


			// cache main graphics content:
			using (Metafile mf =
			  c1doc.Pages[pageIndex].AsMetafile(null, EmfType.EmfPlusOnly, withTextData, true, SmoothingMode.HighQuality)) {
				// Copying the metafile to a byte array lets the using block dispose the Metafile
				// while the data stays serializable.
				ret.MetafileData = GraphicsUtils.WriteMetafileToMemory(mf);
			}
			// The page key includes the generation, so a regenerated page is registered under a
			// new key, and the marker lives only as long as the document.
			string cachedDocumentPageKey = KeyMaker.CachedDocumentPageKey(cdoc.Key, pageIndex, pi.Generation);
			CacheHandler.Add(cachedDocumentPageKey, c.Key, context);
			return ret;
		}

	}
}
