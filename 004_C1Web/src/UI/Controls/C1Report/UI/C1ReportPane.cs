/*
 * Renders the scrolling pane that holds the report pages inside a centered C1ReportContent
 * wrapper. For the PageImages view type it writes one placeholder div with an img per page; for
 * any other view type it writes the service's HTML markup. Pages the viewer chose to load first
 * get their own sizes and image URLs, and the rest use the document status size.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using C1.Web.UI.Controls.C1Report.ReportService;

namespace C1.Web.UI.Controls.C1Report.UI
{
	public class C1ReportPane : Panel
	{
		private C1ReportViewer _reportViewer;

		public C1ReportPane(C1ReportViewer reportViewer)
			: base()
		{
			_reportViewer = reportViewer;
			// Auto scroll bars let the list of pages overflow the pane's box.
			this.ScrollBars = ScrollBars.Auto;
			this.CssClass = "C1ReportPane";
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			base.RenderContents(writer);

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ReportContent");
			writer.RenderBeginTag(HtmlTextWriterTag.Center);

			// Outside a request, or with the viewer disabled, only the empty wrapper is written.
			if (System.Web.HttpContext.Current != null
				&& this._reportViewer.Enabled)
			{
				if (_reportViewer.ViewType == ViewType.PageImages)
				{
					this.RenderImagePages(writer);
				}
				else
				{
					this.RenderHtmlPages(writer);
				}
			}

			writer.RenderEndTag();
		}

		private void RenderHtmlPages(HtmlTextWriter writer)
		{
			string markup = this._reportViewer.ReportService.GetUnpagedHtmlMarkup(
				_reportViewer.ResolveFileServerPath(_reportViewer.FileName),
				_reportViewer.ReportName);

			writer.Write(markup);
		}

		private void RenderImagePages(HtmlTextWriter writer)
		{
			DocumentStatus ds = _reportViewer.DocumentStatus;
			PageImagesMarkup preloadedPageImages = _reportViewer.PreloadedPageImagesMarkup;

			// Compute the page indexes for initial load
			int[] piis = _reportViewer.GetPageIndexesForInitialLoad();

			// Get the image information for the initial pages to load
			_reportViewer._preloadedPageImagesMarkup =
				_reportViewer.ReportService.GetPageImagesMarkup(
				_reportViewer.ResolveFileServerPath(_reportViewer.FileName),
				_reportViewer.ReportName,
				_reportViewer.DPI,
				_reportViewer.RezolvedZoom,
				piis,
                false);

			int count = _reportViewer.PageCount;
			int curpi = _reportViewer.CurrentPageIndex;

			// Every page gets a div whether loaded or not; pw and ph start from the document
			// status size until a preloaded entry overrides them.
			for (int pi = 0; pi < count; pi++)
			{
				int pw = ds.w;
				int ph = ds.h;
				string imgUrl = "";

				// Find the preferences for the given page
				for (int i = 0; i < _reportViewer._preloadedPageImagesMarkup.pages.Length; i++)
				{
					PageImageMarkup markup = _reportViewer._preloadedPageImagesMarkup.pages[i];
					// There is no break, so if an index repeats, the last preloaded entry wins.
					if (markup.idx == pi)
					{
						pw = markup.w;
						ph = markup.h;

						imgUrl = markup.imageUrl;
					}
				}

				// The class list encodes index and state: the current page 3 gets "C1Page C1Page3
				// C1NotLoaded C1Current".
				writer.AddAttribute(
					HtmlTextWriterAttribute.Class,
					"C1Page " +
					"C1Page" + pi +
					" C1NotLoaded" +
					((curpi == pi) ? " C1Current" : ""));
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, pw + "px");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Height, ph + "px");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Image");
				// Only preloaded pages get a src; the others render an img without a source.
				if (!string.IsNullOrEmpty(imgUrl))
					writer.AddAttribute(HtmlTextWriterAttribute.Src, imgUrl);

				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag(); // img

				writer.RenderEndTag(); // div
			}
		}
	}
}
