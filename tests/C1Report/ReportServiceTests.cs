/*
 * Exercises C1WebReportServiceHelper outside a web server. SampleReports fakes the request context
 * that the ASP.NET cache needs, generates the sample file's "Regional Sales" and "Product Catalog"
 * reports once per test class, and keeps their document keys. ReportServiceTests then reads
 * status, outline, search results, page markup, images and exports from those documents. Each
 * test's helper is built over a fresh ReportCache, yet the fixture's keys still resolve through
 * it, so the tests expect generated documents to be found across helpers. Tests that edit files,
 * change caches or sessions, or feed in their own reports work on copies or documents of their own
 * under the fixture's work folder, which Dispose deletes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using C1.Web.UI.Controls.C1Report;
using C1.Web.UI.Controls.C1Report.ReportService;
using Xunit;

namespace Tests.C1Report
{
	/// <summary>
	/// A request context with the ASP.NET cache outside a web host, and the two sample reports
	/// generated once through the service helper.
	/// </summary>
	public class SampleReports : IDisposable
	{
		/// <summary>
		/// Report definition file in the example site that both sample reports are loaded from;
		/// tests that edit a report copy it into WorkDir first.
		/// </summary>
		public readonly string File;
		/// <summary>
		/// A fresh folder for each fixture, so one run's page images and exports never meet
		/// another's; helpers write under it and serve it as the "/work" URL prefix, so a file at
		/// WorkDir/key/x is expected at /work/key/x.
		/// </summary>
		public readonly string WorkDir = Path.Combine(Path.GetTempPath(), "c1report-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Keys of the two generated documents, the handle that most other helper calls take.
		/// </summary>
		public readonly string SalesKey, CatalogKey;

		/// <summary>
		/// File must be set before the two Generate calls, since Generate falls back to it; each
		/// call builds a helper of its own.
		/// </summary>
		public SampleReports()
		{
			File = Path.Combine(ExampleSite(), "reports/Sample.txt");
			SalesKey = Generate("Regional Sales");
			CatalogKey = Generate("Product Catalog");
		}

		/// <summary>The example site's folder (examples/web), found above the test run's folder.</summary>
		public static string ExampleSite()
		{
			// Climbs parent folders from the test run's folder until one holds the sample file;
			// past the root, Path.GetDirectoryName gives null and Path.Combine throws.
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!System.IO.File.Exists(Path.Combine(dir, "examples/web/reports/Sample.txt")))
				dir = Path.GetDirectoryName(dir);
			return Path.Combine(dir, "examples/web");
		}

		public void Dispose()
		{
			// documents still generating in the background may add files for a moment
			for (int i = 0; i < 5 && Directory.Exists(WorkDir); i++)
			{
				// Up to five tries, 200 ms apart, and only after an IOException; any other
				// exception leaves Dispose at once.
				try { Directory.Delete(WorkDir, true); } catch (IOException) { Thread.Sleep(200); }
			}
		}

		public static void SetContext()
		{
			// HttpRuntime reads these app domain values for the application path; they are set
			// only when absent, so the first call's temporary folder stays the app path for the
			// whole domain.
			if (AppDomain.CurrentDomain.GetData(".appPath") == null)
			{
				AppDomain.CurrentDomain.SetData(".appDomain", "*");
				AppDomain.CurrentDomain.SetData(".appPath", Path.GetTempPath());
				AppDomain.CurrentDomain.SetData(".appVPath", "/");
			}
			// A new context on every call, so a session that SetSession attached is gone after the
			// next SetContext; the response output is thrown away.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
		}

		public C1WebReportServiceHelper Helper(ReportCache cache = null)
		{
			SetContext();
			// The document argument is null, so reports come from the definition file named in
			// each call, unlike HelperFor, which the tests use to hand in a loaded C1Report.
			return new C1WebReportServiceHelper(null, cache ?? new ReportCache(), ViewType.PageImages, WorkDir, "/work");
		}

		/// <summary>Asks for the report's status until it is generated, and returns its key.</summary>
		public string Generate(string reportName, string file = null, C1WebReportServiceHelper helper = null)
		{
			helper = helper ?? Helper();
			// The first call, by file and report name, gives a key and a cookie; the calls after
			// it poll by that key and the last cookie.
			DocumentStatus ds = helper.GetDocumentStatus(file ?? File, reportName, null);
			Assert.Null(ds.error);
			Stopwatch sw = Stopwatch.StartNew();
			// Polls every 50 ms for at most 30 s; if time runs out, the Assert below fails with
			// the percentage reached.
			while (ds.percentComplete < 100 && sw.ElapsedMilliseconds < 30000)
			{
				Thread.Sleep(50);
				ds = helper.GetDocumentStatus(ds.documentKey, ds.cookie);
			}
			Assert.Equal(100, ds.percentComplete);
			// the pages reach the page store just after
			int[] all = Enumerable.Range(0, ds.pageCount).ToArray();
			// The last argument true asks for markup without text runs; the wait ends once every
			// page comes back or the same 30 s stopwatch runs out, and the key is returned either
			// way.
			while (helper.GetPageImagesMarkup(ds.documentKey, 96, 100, all, true).pages.Length < all.Length && sw.ElapsedMilliseconds < 30000)
				Thread.Sleep(50);
			return ds.documentKey;
		}
	}

	/// <summary>
	/// xUnit builds one SampleReports for all tests of this class and a new ReportServiceTests for
	/// each test, so each test has its own helper but shares the two generated documents.
	/// </summary>
	public class ReportServiceTests : IClassFixture<SampleReports>
	{
		private readonly SampleReports _reports;
		private readonly C1WebReportServiceHelper _helper;

		public ReportServiceTests(SampleReports reports)
		{
			_reports = reports;
			_helper = reports.Helper();
		}

		[Fact]
		public void StatusOfAGeneratedReportGivesItsPagesAndSizes()
		{
			// Asking again by file and name gives back the fixture's key with generation finished,
			// rather than starting a second document.
			DocumentStatus ds = _helper.GetDocumentStatus(_reports.File, "Regional Sales", null);
			Assert.Equal(_reports.SalesKey, ds.documentKey);
			Assert.False(ds.isGenerating);
			Assert.Equal(GeneratingState.Ready, ds.state);
			Assert.Equal(4, ds.pageCount);
			Assert.Equal("Regional Sales", ds.name);
			// letter paper at 96 dpi, all pages in one range
			Assert.Equal(new[] { "0-3:816x1056" }, ds.pageSizes.Select(r => string.Format("{0}-{1}:{2}x{3}", r.s, r.e, r.w, r.h)));
			// 816 is 8.5 in × 96 dpi and 1056 is 11 in × 96 dpi.
			Assert.Equal(816, ds.w);
			Assert.Contains("txt", ds.exportFormats);
			// nothing changed since the last status: same cookie, no changed pages
			DocumentStatus again = _helper.GetDocumentStatus(ds.documentKey, ds.cookie);
			Assert.Equal(ds.cookie, again.cookie);
			Assert.Empty(again.changedPages);
			Assert.Equal(2, _helper.GetDocumentStatus(_reports.CatalogKey, null).pageCount);
		}

		[Fact]
		public void OutlinePointsAtTheEntriesPages()
		{
			DocumentOutline outline = _helper.GetDocumentOutline(_reports.SalesKey);
			Assert.Null(outline.error);
			// Each region entry points at its zero-based page index p, one region per page.
			Assert.Equal(new[] { "North:0", "South:1", "East:2", "West:3" }, outline.oes.Select(e => e.text + ":" + e.p));
			Assert.Equal(new[] { "West Q1", "West Q2", "West Q3", "West Q4" }, outline.oes[3].oes.Select(e => e.text));
			Assert.All(outline.oes[3].oes, e => Assert.Equal(3, e.p));
			// All three catalog categories point at page 0 although the catalog has two pages.
			Assert.Equal(new[] { "Hardware:0", "Garden:0", "Paint:0" }, _helper.GetDocumentOutline(_reports.CatalogKey).oes.Select(e => e.text + ":" + e.p));
		}

		[Fact]
		public void SearchFindsTextOnTheRightPages()
		{
			// The hit's tr holds the matched run, while its text is the whole line the run sits
			// in.
			SearchResults sr = _helper.SearchText(_reports.SalesKey, "total", false, false);
			Assert.Equal(new[] { 0, 1, 2, 3 }, sr.ses.Select(s => s.p));
			Assert.Equal(4, sr.count);
			Assert.Equal("Total", sr.ses[3].tr[0].text);
			Assert.Equal("Total West: 383", sr.ses[3].text);
			// With the third argument true, the lowercase "total" finds nothing, while the same
			// search with it false found four hits.
			Assert.Equal(0, _helper.SearchText(_reports.SalesKey, "total", true, false).count);

			// the catalog's third clamp is past the first page; its footer counts the pages
			Assert.Equal(new[] { 0, 0, 0, 0, 1, 1 }, _helper.SearchText(_reports.CatalogKey, "Clamp", true, false).ses.Select(s => s.p));
			Assert.Equal(new[] { 1 }, _helper.SearchText(_reports.CatalogKey, "Page 2 of 2", true, false).ses.Select(s => s.p));
		}

		[Fact]
		public void RegularExpressionSearchHonoursCase()
		{
			SearchResults sr = _helper.SearchText(_reports.SalesKey, @"(east|west) Q[12]", false, true);
			Assert.Empty(sr.ses);
			// Two quarter lines on each region page, so each of the four page indices appears
			// twice.
			sr = _helper.SearchText(_reports.SalesKey, @"Quarter [12] +sales +\d+", true, true);
			Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3, 3 }, sr.ses.Select(s => s.p));
			Assert.Equal(2, _helper.SearchText(_reports.SalesKey, "REGION$", false, true).ses.Count(s => s.p == 2 || s.p == 3));
			// An unbalanced parenthesis is not a valid pattern; the failure comes back as the
			// result's error rather than being thrown.
			Assert.NotNull(_helper.SearchText(_reports.SalesKey, "(", false, true).error);
		}

		[Fact]
		public void PageMarkupAtAZoomHasImagesAndTextRuns()
		{
			PageImagesMarkup pim = _helper.GetPageImagesMarkup(_reports.SalesKey, 96, 150, new[] { 0, 3 }, false);
			Assert.Null(pim.error);
			Assert.Equal(150, pim.zoom);
			Assert.Equal(new[] { 0, 3 }, pim.pages.Select(p => p.idx));
			PageImageMarkup page = pim.pages[0];
			// 150% of the 816 × 1056 page at 96 dpi gives 1224 × 1584, the same as drawing it at
			// 144 dpi.
			Assert.Equal(1224, page.w);
			Assert.Equal(1584, page.h);
			// The image name carries the page index and the effective dpi, 96 × 150% = 144, inside
			// the document's own folder under /work.
			Assert.Equal("/work/" + _reports.SalesKey + "/" + _reports.SalesKey + "_0_144.png", page.imageUrl);
			TextRunMarkup title = page.texts[0];
			Assert.Equal("Regional Sales 2026", title.text);
			// one inch margin at 144 dpi; words at 6 points a character
			Assert.Equal(144, title.x);
			Assert.Equal(144, title.y);
			// Character offsets where each word starts: "Regional" at 0, "Sales" at 9, "2026" at
			// 15.
			Assert.Equal(new[] { 0, 9, 15 }, title.ix);
			// One x,y pair per word; 6 points at 144 dpi is 6 × 144 / 72 = 12 pixels a character,
			// so "Sales" starts at 144 + 9 × 12 = 252.
			Assert.Equal(new[] { 144, 144, 144 + 9 * 12, 144, 144 + 15 * 12, 144 }, title.p);
			Assert.Equal("Page 4 of 4", pim.pages[1].texts.Last().text);
			// With the last argument true no text runs come back; this is the form that Generate
			// uses to wait for pages.
			Assert.Null(_helper.GetPageImagesMarkup(_reports.SalesKey, 96, 100, new[] { 0 }, true).pages[0].texts);
		}

		[Fact]
		public void PageImagesArePngsOfThePageAndPrintImagesHoldTheText()
		{
			byte[] screen = _helper.GetPageImage(_reports.SalesKey, 96, 50, 1, false);
			byte[] print = _helper.GetPageImage(_reports.SalesKey, 96, 50, 1, true);
			using (Bitmap s = new Bitmap(new MemoryStream(screen)))
			using (Bitmap p = new Bitmap(new MemoryStream(print)))
			{
				// 50% of 816 × 1056 gives 408 × 528 for both kinds of image.
				Assert.Equal(new Size(408, 528), s.Size);
				Assert.Equal(new Size(408, 528), p.Size);
				// Only the print image is checked for dark pixels.
				Assert.True(DarkPixels(p) > 50);
			}
		}

		/// <summary>
		/// Counts the pixels whose HSL brightness is below 0.5, reading every pixel with GetPixel.
		/// </summary>
		private static int DarkPixels(Bitmap b)
		{
			int n = 0;
			for (int y = 0; y < b.Height; y++)
				for (int x = 0; x < b.Width; x++)
					if (b.GetPixel(x, y).GetBrightness() < 0.5)
						n++;
			return n;
		}

		[Fact]
		public void ExportWritesTheDocumentsText()
		{
			string url = _helper.ExportToFile(_reports.SalesKey, "txt");
			// The URL under /work matches the file's relative path under WorkDir.
			Assert.Equal("/work/" + _reports.SalesKey + "/" + _reports.SalesKey + ".txt", url);
			string text = System.IO.File.ReadAllText(Path.Combine(_reports.WorkDir, _reports.SalesKey, _reports.SalesKey + ".txt"));
			Assert.Contains("Total West: 383", text);
			// One form feed per page of the four-page report.
			Assert.Equal(4, text.Count(c => c == '\f'));
			Assert.EndsWith(".html", _helper.ExportToFile(_reports.CatalogKey, "html"));
			// Failures come back as a string starting with "error:" rather than as an exception.
			Assert.StartsWith("error:", _helper.ExportToFile(_reports.SalesKey, "pdf"));
			Assert.StartsWith("error:", _helper.ExportToFile("no-such-key", "txt"));
		}

		[Fact]
		public void UnknownReportOrFileGivesTheServiceError()
		{
			// The messages name the file by its name only, not its full path.
			Assert.Equal("Cannot find report 'Nope' in report definition file 'Sample.txt'.", _helper.GetDocumentStatus(_reports.File, "Nope", null).error);
			Assert.Equal("Report definition file 'none.txt' not found.", _helper.GetDocumentStatus(Path.Combine(_reports.WorkDir, "none.txt"), "Nope", null).error);
			Assert.NotNull(_helper.GetPageImagesMarkup(_reports.File, "Nope", 96, 100, new[] { 0 }, false).error);
			Assert.NotNull(_helper.GetDocumentOutline(_reports.File, "Nope").error);
			// MakeHelper rebuilds a helper from a document key alone and gives null when no
			// document has that key.
			Assert.Null(C1WebReportServiceHelper.MakeHelper("no-such-key"));
		}

		[Fact]
		public void ChangingTheReportFileDropsTheDocumentAndItsWorkDirectory()
		{
			string file = Path.Combine(_reports.WorkDir, "copy.txt");
			System.IO.File.Copy(_reports.File, file);
			string key = _reports.Generate("Product Catalog", file);
			C1WebReportServiceHelper helper = C1WebReportServiceHelper.MakeHelper(key);
			Assert.NotNull(helper);
			Assert.True(Directory.Exists(Path.Combine(_reports.WorkDir, key)));
			Thread.Sleep(100);
			System.IO.File.AppendAllText(file, "one more line\n");
			Stopwatch sw = Stopwatch.StartNew();
			// The removal happens in the background, so the loop waits up to 10 s for both the
			// cached document and its work folder to go; the asserts after it check the final
			// state.
			while ((_helper.HasCachedDocument(file, "Product Catalog") || Directory.Exists(Path.Combine(_reports.WorkDir, key)))
				&& sw.ElapsedMilliseconds < 10000)
				Thread.Sleep(100);
			Assert.False(_helper.HasCachedDocument(file, "Product Catalog"));
			Assert.False(Directory.Exists(Path.Combine(_reports.WorkDir, key)));
		}

		[Fact]
		public void AChangedReportFileGivesTheNewTextInPagesSearchAndExport()
		{
			string file = CopyOfSample("edited.txt");
			string key = _reports.Generate("Regional Sales", file);
			Thread.Sleep(100);
			// Only West's total changes, which is on page index 3.
			System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("Total West: 383", "Total West: 777"));
			Stopwatch sw = Stopwatch.StartNew();
			while ((_helper.HasCachedDocument(file, "Regional Sales") || Directory.Exists(Path.Combine(_reports.WorkDir, key)))
				&& sw.ElapsedMilliseconds < 10000)
				Thread.Sleep(100);
			// the new document has the old one's key
			Assert.Equal(key, _reports.Generate("Regional Sales", file));
			// The new total must show up in the page's text runs, in search and in the exported
			// text alike.
			PageImagesMarkup pim = _helper.GetPageImagesMarkup(key, 96, 100, new[] { 3 }, false);
			Assert.Contains(pim.pages.Single().texts, t => t.text == "Total West: 777");
			Assert.Equal(new[] { 3 }, _helper.SearchText(key, "777", false, false).ses.Select(s => s.p));
			Assert.EndsWith(".txt", _helper.ExportToFile(key, "txt"));
			Assert.Contains("Total West: 777", System.IO.File.ReadAllText(Path.Combine(_reports.WorkDir, key, key + ".txt")));
		}
	
		/// <summary>
		/// Like SampleReports.Helper, but with the caller's document and cache and without
		/// installing a new context, so a session attached by SetSession survives it.
		/// </summary>
		private C1WebReportServiceHelper HelperFor(object document, ReportCache cache)
		{
			return new C1WebReportServiceHelper(document, cache, ViewType.PageImages, _reports.WorkDir, "/work");
		}

		/// <summary>
		/// Copies the file into WorkDir so that edits never touch the shared sample; using a name
		/// twice within one fixture makes File.Copy throw.
		/// </summary>
		private string CopyOfSample(string name)
		{
			string file = Path.Combine(_reports.WorkDir, name);
			System.IO.File.Copy(_reports.File, file);
			return file;
		}

		[Fact]
		public void AbsoluteExpiryDropsTheDocumentSlidingKeepsIt()
		{
			string file = CopyOfSample("expiring.txt");
			// The test expects an Expiration of 0 to remove a document with absolute expiry but to
			// keep one with sliding expiry.
			C1WebReportServiceHelper expiring = HelperFor(null, new ReportCache() { Sliding = false, Expiration = 0 });
			C1WebReportServiceHelper sliding = HelperFor(null, new ReportCache() { Sliding = true, Expiration = 0 });
			string key = expiring.GetDocumentStatus(file, "Product Catalog", null).documentKey;
			// The sliding document is only started, not waited for.
			sliding.GetDocumentStatus(file, "Regional Sales", null);
			Stopwatch sw = Stopwatch.StartNew();
			// the cache calls the removal callback, which deletes the work folder, after the document is gone
			while ((expiring.HasCachedDocument(file, "Product Catalog") || Directory.Exists(Path.Combine(_reports.WorkDir, key)))
				&& sw.ElapsedMilliseconds < 10000)
				Thread.Sleep(100);
			Assert.False(expiring.HasCachedDocument(file, "Product Catalog"));
			Assert.False(Directory.Exists(Path.Combine(_reports.WorkDir, key)));
			Assert.True(sliding.HasCachedDocument(file, "Regional Sales"));
		}

		/// <summary>
		/// Builds a fresh context and attaches a new in-process session with this id and a 20
		/// minute timeout, which GetDocumentKey then sees as the current session.
		/// </summary>
		private static void SetSession(string id)
		{
			SampleReports.SetContext();
			System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current,
				new System.Web.SessionState.HttpSessionStateContainer(id, new System.Web.SessionState.SessionStateItemCollection(),
					new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, System.Web.SessionState.SessionStateMode.InProc, false));
		}

		[Fact]
		public void EachSessionHasItsOwnDocumentUnlessShared()
		{
			C1WebReportServiceHelper own = HelperFor(null, new ReportCache() { ShareBetweenSessions = false });
			SetSession("a");
			string a = own.GetDocumentKey(_reports.File, "Regional Sales");
			Assert.Equal(a, own.GetDocumentKey(_reports.File, "Regional Sales"));
			SetSession("b");
			// With ShareBetweenSessions false, another session gets another key, while the
			// fixture's helper still gives the shared key.
			Assert.NotEqual(a, own.GetDocumentKey(_reports.File, "Regional Sales"));
			Assert.Equal(_reports.SalesKey, _helper.GetDocumentKey(_reports.File, "Regional Sales"));
		}

		[Fact]
		public void StatusWhileGeneratingCountsPagesAndLaterNamesTheChangedOnes()
		{
			C1.C1Report.C1Report rep = new C1.C1Report.C1Report();
			rep.Load(_reports.File, "Regional Sales");
			ManualResetEventSlim reached = new ManualResetEventSlim(), gate = new ManualResetEventSlim();
			// At the third page (index 2), the handler signals the test and blocks for up to 10 s,
			// holding generation with two pages finished.
			rep.C1DocumentInternal.PageAdded += (sender, e) =>
			{
				if (e.Page.Index == 2)
				{
					reached.Set();
					gate.Wait(10000);
				}
			};
			// The helper is given the loaded report, and Generate later passes the same file and
			// name and gets the same key back.
			C1WebReportServiceHelper helper = HelperFor(rep, new ReportCache());
			string key = helper.GetDocumentStatus(_reports.File, "handed to the service", null).documentKey;
			Assert.True(reached.Wait(10000));
			// status and outline are both taken while page 3 is held, before generation may end
			DocumentStatus ds = helper.GetDocumentStatus(key, null);
			DocumentOutline outline = helper.GetDocumentOutline(key);
			// The gate opens only after both reads, so they see the held state.
			gate.Set();
			Assert.True(ds.isGenerating);
			Assert.Equal(GeneratingState.GeneratingPages, ds.state);
			Assert.Equal(2, ds.pageCount);
			Assert.InRange(ds.percentComplete, 1, 99);
			Assert.True(outline.isGenerating);

			Assert.Equal(key, _reports.Generate("handed to the service", null, helper));
			// every footer became "Page n of 4" after the first status
			Assert.Equal(new[] { 0, 1 }, helper.GetDocumentStatus(key, ds.cookie).changedPages);
		}

		[Fact]
		public void GenerationErrorsReachThePageRequests()
		{
			C1.C1Report.C1Report rep = new C1.C1Report.C1Report();
			rep.Load(_reports.File, "Regional Sales");
			// Throwing at the second page (index 1) fails the generation; the loop below polls
			// page markup for up to 10 s until the error shows.
			rep.C1DocumentInternal.PageAdded += (sender, e) =>
			{
				if (e.Page.Index == 1)
					throw new InvalidOperationException("page 2 failed");
			};
			C1WebReportServiceHelper helper = HelperFor(rep, new ReportCache());
			string key = helper.GetDocumentStatus(_reports.File, "failing", null).documentKey;
			string error = null;
			Stopwatch sw = Stopwatch.StartNew();
			while (error == null && sw.ElapsedMilliseconds < 10000)
			{
				Thread.Sleep(50);
				error = helper.GetPageImagesMarkup(key, 96, 100, new[] { 0 }, false).error;
			}
			// The error comes with a trailing newline and is reported only once: the next request
			// for the same page has no error.
			Assert.Equal("page 2 failed\n", error);
			Assert.Null(helper.GetPageImagesMarkup(key, 96, 100, new[] { 0 }, false).error);
		}
	}
}
