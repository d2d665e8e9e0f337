/*
 * Runs the example report site in an ASP.NET host and drives the viewer page and its client
 * callbacks. One fixture is shared by every test in the class. It copies the page and the report
 * files into the host's folder and requests the page once to start generation. It then pulls the
 * document key out of the rendered script and polls status until generation ends or 30 seconds
 * pass. A second page request gives the text the tests read. Tests call the status, pages,
 * outline, search and export commands through Json, or add pages of their own to the folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using Xunit;

namespace Tests.C1Report
{
	/// <summary>
	/// The example site (examples/web) run by ASP.NET in an application domain of its own, as a
	/// web server runs it: pages are compiled and rendered, the viewer's client requests answered.
	/// </summary>
	public class ViewerSiteFixture
	{
		/// <summary>
		/// Field initializers run before the constructor body, so the folder is filled before the
		/// first Get.
		/// </summary>
		public readonly AspNetHost Site = Start();
		public string Page;
		/// <summary>
		/// Last status answer from polling; tests read error, pageCount, w and documentKey from it.
		/// </summary>
		public Dictionary<string, object> Status;

		public ViewerSiteFixture()
		{
			string first = Get("ReportViewer.aspx");
			// 15 is the length of "documentKey":" including its quotes, so at lands on the key's
			// first character and the key runs to the next quote.
			int at = first.IndexOf("\"documentKey\":\"") + 15;
			string key = first.Substring(at, first.IndexOf('"', at) - at);
			Stopwatch sw = Stopwatch.StartNew();
			// Sleeps before each poll, so status is asked at least once; after 30000 ms the loop
			// stops even if isGenerating is still true.
			do
			{
				Thread.Sleep(100);
				Status = Json("status", key);
			} while ((bool)Status["isGenerating"] && sw.ElapsedMilliseconds < 30000);
			// Fetched after generation so the page shows the finished document.
			Page = Get("ReportViewer.aspx");
		}

		private static AspNetHost Start()
		{
			string web = SampleReports.ExampleSite();
			AspNetHost site = AspNetHost.Start(null);
			string dir = site.Folder;
			Directory.CreateDirectory(Path.Combine(dir, "reports"));
			// Only the page and the reports folder are copied; other example files are not in the
			// host folder.
			File.Copy(Path.Combine(web, "ReportViewer.aspx"), Path.Combine(dir, "ReportViewer.aspx"));
			foreach (string f in Directory.GetFiles(Path.Combine(web, "reports")))
				File.Copy(f, Path.Combine(dir, "reports", Path.GetFileName(f)));
			return site;
		}

		/// <summary>
		/// Taken from the latest status answer rather than from the key parsed from the page.
		/// </summary>
		public string Key { get { return (string)Status["documentKey"]; } }

		public void AddPage(string name, string text)
		{
			// Written into the running host's folder, so a later Get of that name compiles and
			// renders it.
			File.WriteAllText(Path.Combine(Site.Folder, name), text);
		}

		/// <summary>
		/// The text of the answer to a GET of url ("page?query"), which must succeed.
		/// </summary>
		public string Get(string url)
		{
			// Splits at the first '?': "a.aspx?x=1" gives path "a.aspx" and query "x=1"; without
			// '?' the query is empty.
			int q = url.IndexOf('?');
			int status;
			string text = Site.Process(q < 0 ? url : url.Substring(0, q), q < 0 ? "" : url.Substring(q + 1), null, null, out status);
			// Any status but 200 fails the calling test.
			Assert.Equal(200, status);
			return text;
		}

		/// <summary>
		/// A request of the viewer's client script to its page, and the JSON it answers.
		/// </summary>
		public Dictionary<string, object> Json(string command, string key, string args = "")
		{
			// Only the key is URL-encoded; args is appended as given, so it must start with '&'.
			string text = Get("ReportViewer.aspx?__C1ReportViewer=" + command + "&key=" + HttpUtility.UrlEncode(key) + args);
			// JavaScriptSerializer gives objects as Dictionary<string, object>, arrays as object[]
			// and small numbers as int, which the casts in the tests rely on.
			return (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(text);
		}
	}

	public class ReportViewerTests : IClassFixture<ViewerSiteFixture>
	{
		private readonly ViewerSiteFixture _site;

		public ReportViewerTests(ViewerSiteFixture site)
		{
			_site = site;
		}

		/// <summary>
		/// Casts a JSON array value; fails if the value is not an array.
		/// </summary>
		private static object[] List(object o)
		{
			return (object[])o;
		}

		private static Dictionary<string, object> Item(object o, int i)
		{
			return (Dictionary<string, object>)List(o)[i];
		}

		[Fact]
		public void PageShowsTheViewerWithTheEvaluationNotice()
		{
			string page = _site.Page;
			Assert.Contains("class=\"C1ReportViewer\"", page);
			Assert.Contains("<div class=\"C1Page C1Page0 C1NotLoaded C1Current\" style=\"width:816px;height:1056px;\">", page);
			Assert.Contains("new C1ReportViewer(", page);
			Assert.Contains("alert(\"ReportViewer1: this control is an evaluation version.", page);
			Assert.Contains("<!-- C1.Web.UI.Controls.C1Report, ", page);
		}

		[Fact]
		public void GeneratedPagesComeWithTheirImagesAndTexts()
		{
			Assert.Null(_site.Status["error"]);
			// At least two pages are needed because the request below asks for pages 0 and 1.
			Assert.True((int)_site.Status["pageCount"] >= 2);

			Dictionary<string, object> markup = _site.Json("pages", _site.Key, "&dpi=96&zoom=100&pages=0,1");
			Assert.Null(markup["error"]);
			Assert.Equal(2, List(markup["pages"]).Length);
			Dictionary<string, object> page0 = Item(markup["pages"], 0);
			// At dpi 96 and zoom 100 a page's width equals the width in the status answer.
			Assert.Equal(_site.Status["w"], page0["w"]);
			StringBuilder texts = new StringBuilder();
			foreach (Dictionary<string, object> t in List(page0["texts"]))
				texts.Append(t["text"]).Append(' ');
			Assert.Contains("Regional Sales 2026", texts.ToString());
			_site.Get((string)page0["imageUrl"]);

			Dictionary<string, object> zoomed = _site.Json("pages", _site.Key, "&dpi=96&zoom=200&pages=0");
			// Doubling the zoom doubles the width within one pixel of rounding: a width of 816
			// must come back between 1631 and 1633.
			Assert.InRange((int)Item(zoomed["pages"], 0)["w"], 2 * (int)page0["w"] - 1, 2 * (int)page0["w"] + 1);
		}

		[Fact]
		public void OutlineToolGetsTheReportsOutline()
		{
			Assert.Contains("class=\"C1OutlineToolTree\"", _site.Page);
			Assert.Matches("C1TabStrip_init\\('[^']*ToolsTabStrip','[^']+ToolsMultiPage'\\)", _site.Page);

			Dictionary<string, object> outline = _site.Json("outline", _site.Key);
			Dictionary<string, object> north = Item(outline["oes"], 0);
			Assert.Equal("North", north["text"]);
			Assert.Equal("North Q1", Item(north["oes"], 0)["text"]);
			// The second top-level outline entry points to a later page than the first.
			Assert.True((int)Item(outline["oes"], 1)["p"] > (int)north["p"]);
		}

		[Fact]
		public void SearchGivesTheHitsAndTheirPages()
		{
			// With cs=1 the search is case-sensitive and with re=0 it is plain text, as the
			// lowercase and pattern searches below show.
			Dictionary<string, object> hits = _site.Json("search", _site.Key, "&q=Total&cs=1&re=0");
			Assert.True((int)hits["count"] >= 2);
			Dictionary<string, object> first = Item(hits["ses"], 0), last = Item(hits["ses"], List(hits["ses"]).Length - 1);
			Assert.True((int)last["p"] > (int)first["p"]);
			Assert.NotEmpty(List(first["tr"]));

			Assert.Equal(0, (int)_site.Json("search", _site.Key, "&q=total&cs=1&re=0")["count"]);
			// The pattern "T.tal" with re=1 finds as many hits as the plain "Total".
			Assert.Equal(hits["count"], _site.Json("search", _site.Key, "&q=T.tal&cs=1&re=1")["count"]);
		}

		[Fact]
		public void ExportWritesAFileThePageServes()
		{
			string url = (string)_site.Json("export", _site.Key, "&format=html")["result"];
			Assert.Contains("Total North: 543", _site.Get(url));
			// An unknown format does not fail the request; the result text starts with "error:".
			Assert.StartsWith("error:", (string)_site.Json("export", _site.Key, "&format=nope")["result"]);
		}

		[Fact]
		public void UnknownReportOrDocumentGivesTheServiceError()
		{
			// A report name missing from the file is reported in the page's status text, and an
			// unknown key gives an error in the status JSON.
			string page = _site.Get("ReportViewer.aspx?report=Nope");
			Assert.Contains("<span class=\"C1ReportWindow-StatusText\">Cannot find report 'Nope' in report definition file 'Sample.txt'.</span>", page);
			Assert.Equal("could not load document", _site.Json("status", "nokey")["error"]);
		}

		[Fact]
		public void SettingsChooseTheToolTheToolbarAndTheStyleSheets()
		{
			// Each attribute on this viewer is checked by one assertion below; ReportCache is only
			// parsed.
			_site.AddPage("Settings.aspx", "<%@ Page Language=\"C#\" %>"
				+ "<%@ Register Assembly=\"C1.Web.UI.Controls.C1Report\" Namespace=\"C1.Web.UI.Controls.C1Report\" TagPrefix=\"c1\" %>"
				+ "<html><head runat=\"server\"><title>t</title></head><body><form runat=\"server\">"
				+ "<c1:C1ReportViewer ID=\"V\" runat=\"server\" FileName=\"~/reports/Sample.txt\" ReportName=\"Product Catalog\" ExpandedTool=\"Search\""
				+ " ToolBarVisible=\"false\" PagedView=\"true\" UseEmbeddedVisualStyles=\"false\" VisualStylePath=\"~/styles\">"
				+ "<ReportCache Expiration=\"5\" /></c1:C1ReportViewer></form></body></html>");
			string page = _site.Get("Settings.aspx");
			Assert.Contains("<span id=\"V_ToolsTabStrip_SearchTool\" class=\"C1Tab C1Selected\"", page);
			Assert.Contains("<div id=\"V_OutlineTool\" class=\"C1PageView\" style=\"display:none;\">", page);
			Assert.DoesNotContain("C1ReportToolBar", page);
			Assert.Contains("\"paged\":true", page);
			// VisualStylePath "~/styles" renders as a relative "styles/Default/..." link, one for
			// the viewer and one for the outline tree.
			Assert.Contains("<link href=\"styles/Default/C1ReportViewer/styles.css\"", page);
			Assert.Contains("<link href=\"styles/Default/C1TreeView/styles.css\"", page);
		}
	}
}
