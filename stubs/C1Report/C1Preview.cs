// Stand-in for the report engine's preview document (a renderer, outside code that cannot be had
// here). A plain working replacement: it lays out the text lines of a report written in the plain
// definition format of C1Report.cs onto fixed-pitch pages, and raises the generation events with
// real pages, text runs and outline. Only the members the report service calls, plus Save/Load and
// Export for the service's document file and export.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using C1.C1Preview.Util;

namespace C1.C1Preview
{
	public delegate void PageEventHandler(C1PrintDocument sender, PageEventArgs e);
	public delegate void LongOperationEventHandler(object sender, LongOperationEventArgs e);

	public class PageEventArgs : EventArgs
	{
		public PageEventArgs(C1Page page) { Page = page; }
		public C1Page Page { get; private set; }
	}

	public class LongOperationEventArgs : EventArgs
	{
		public LongOperationEventArgs(double complete) { Complete = complete; }
		/// <summary>Fraction done, 0 to 1.</summary>
		public double Complete { get; private set; }
	}

	public enum RefreshModeEnum { InitialSynchronous }

	/// <summary>
	/// The document measures in points. RenderingUnit is the unit of rendering to a device:
	/// pixels at the resolution passed to FromRU.
	/// </summary>
	public enum UnitTypeEnum { Point, RenderingUnit }

	[Serializable]
	public struct SizeD
	{
		public static readonly SizeD Empty = new SizeD();
		public double Width, Height;
		public SizeD(double width, double height) { Width = width; Height = height; }
	}

	[Serializable]
	public struct OffsetsD
	{
		public double Left, Top, Right, Bottom;
		public OffsetsD(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	}

	public class OutlineNodeCollection : List<OutlineNode> { }

	public class OutlineNode
	{
		public string Caption;
		public DocumentLocation Location = new DocumentLocation();
		public OutlineNodeCollection Children = new OutlineNodeCollection();
	}

	public class DocumentLocation
	{
		public C1Page Page;
	}

	public class C1PageCollection : List<C1Page> { }

	public class ResolvedPage
	{
		public double FullWidth, FullHeight;
	}

	public class ResolvedPageInfo
	{
		public OffsetsD PageMargins;
	}

	public class C1Page
	{
		internal readonly List<string> Lines = new List<string>();
		internal int TitleLines;
		internal string Footer;

		internal C1Page(int index)
		{
			Index = index;
			ResolvedPage = new ResolvedPage { FullWidth = C1PrintDocument.PageWidth, FullHeight = C1PrintDocument.PageHeight };
			ResolvedInfo = new ResolvedPageInfo { PageMargins = new OffsetsD(C1PrintDocument.Margin, C1PrintDocument.Margin, C1PrintDocument.Margin, C1PrintDocument.Margin) };
		}

		public int Index { get; private set; }
		public ResolvedPage ResolvedPage { get; private set; }
		public ResolvedPageInfo ResolvedInfo { get; private set; }

		// each text on the page with its top in points
		private IEnumerable<KeyValuePair<string, double>> Texts()
		{
			for (int i = 0; i < Lines.Count; i++)
				yield return new KeyValuePair<string, double>(Lines[i], C1PrintDocument.Margin + i * C1PrintDocument.LineHeight);
			yield return new KeyValuePair<string, double>(Footer, C1PrintDocument.PageHeight - C1PrintDocument.Margin + C1PrintDocument.LineHeight);
		}

		/// <summary>
		/// One run per text line, in pixels at dpi, with the start and left of each word that the
		/// split characters separate.
		/// </summary>
		public List<TextWordsRunInfo> GetTextRunInfos(double dpi, char[] splitChars)
		{
			double k = dpi / 72d;
			var res = new List<TextWordsRunInfo>();
			foreach (var t in Texts())
			{
				string text = t.Key.TrimEnd();
				int first = text.Length - text.TrimStart().Length;
				if (first == text.Length)
					continue;
				var starts = new List<int>();
				var lefts = new List<float>();
				for (int i = first; i < text.Length; i++)
				{
					if (Array.IndexOf(splitChars, text[i]) < 0 && (i == first || Array.IndexOf(splitChars, text[i - 1]) >= 0))
					{
						starts.Add(i - first);
						lefts.Add((float)((C1PrintDocument.Margin + i * C1PrintDocument.CharWidth) * k));
					}
				}
				res.Add(new TextWordsRunInfo
				{
					Text = text.Substring(first),
					Bounds = new RectangleF((float)((C1PrintDocument.Margin + first * C1PrintDocument.CharWidth) * k), (float)(t.Value * k),
						(float)((text.Length - first) * C1PrintDocument.CharWidth * k), (float)(C1PrintDocument.LineHeight * k)),
					WordStarts = starts.ToArray(),
					WordLefts = lefts.ToArray(),
				});
			}
			return res;
		}

		/// <summary>
		/// Records the page as a metafile in points: the rules under the title and above the footer,
		/// and the text too when withText is set.
		/// </summary>
		public Metafile AsMetafile(object options, EmfType emfType, bool withText, bool antiAlias, SmoothingMode smoothingMode)
		{
			var stream = new MemoryStream();
			Metafile mf;
			using (var bmp = new Bitmap(1, 1))
			using (var g0 = Graphics.FromImage(bmp))
			{
				IntPtr hdc = g0.GetHdc();
				try
				{
					mf = new Metafile(stream, hdc, new RectangleF(0, 0, (float)C1PrintDocument.PageWidth, (float)C1PrintDocument.PageHeight), MetafileFrameUnit.Point, emfType);
				}
				finally
				{
					g0.ReleaseHdc(hdc);
				}
			}
			using (var g = Graphics.FromImage(mf))
			{
				g.PageUnit = GraphicsUnit.Point;
				g.SmoothingMode = smoothingMode;
				float left = (float)C1PrintDocument.Margin, right = (float)(C1PrintDocument.PageWidth - C1PrintDocument.Margin);
				if (TitleLines > 0)
				{
					float y = (float)(C1PrintDocument.Margin + C1PrintDocument.LineHeight * 1.5);
					g.DrawLine(Pens.Black, left, y, right, y);
				}
				float fy = (float)(C1PrintDocument.PageHeight - C1PrintDocument.Margin + C1PrintDocument.LineHeight / 2);
				g.DrawLine(Pens.Gray, left, fy, right, fy);
				if (withText)
				{
					using (var font = new Font(FontFamily.GenericMonospace, 10f, GraphicsUnit.Point))
						foreach (var t in Texts())
							g.DrawString(t.Key, font, Brushes.Black, left, (float)t.Value);
				}
			}
			GraphicsUtils.Recorded.Add(mf, stream);
			return mf;
		}
	}

	public static class GraphicsUtils
	{
		internal static readonly ConditionalWeakTable<Metafile, MemoryStream> Recorded = new ConditionalWeakTable<Metafile, MemoryStream>();

		/// <summary>The bytes System.Drawing recorded for a metafile of C1Page.AsMetafile.</summary>
		public static byte[] WriteMetafileToMemory(Metafile mf)
		{
			MemoryStream stream;
			return Recorded.TryGetValue(mf, out stream) ? stream.ToArray() : new byte[0];
		}
	}

	public class C1PrintDocument
	{
		// letter paper, one inch margins, 10 point fixed-pitch text (points)
		internal const double PageWidth = 612, PageHeight = 792, Margin = 72, LineHeight = 14, CharWidth = 6;
		internal static readonly int CharsPerLine = (int)((PageWidth - 2 * Margin) / CharWidth);
		internal static readonly int LinesPerPage = (int)((PageHeight - 2 * Margin) / LineHeight);

		private string _name = "";
		private string _title;
		private List<string> _content = new List<string>();

		public object UserData { get; set; }
		public C1PageCollection Pages { get; } = new C1PageCollection();
		public OutlineNodeCollection Outlines { get; } = new OutlineNodeCollection();
		public double GeneratingComplete { get; private set; }

		public event PageEventHandler PageAdded;
		public event PageEventHandler PageChanged;
		public event EventHandler DocumentEnded;
		public event LongOperationEventHandler LongOperation;

		internal void SetContent(string name, string title, List<string> content)
		{
			_name = name;
			_title = title;
			_content = content;
		}

		public double FromRU(double value, UnitTypeEnum unitType, double dpi)
		{
			return unitType == UnitTypeEnum.RenderingUnit ? value * dpi / 72d : value;
		}

		public OffsetsD FromRU(OffsetsD value, UnitTypeEnum unitType, double dpiX, double dpiY)
		{
			return new OffsetsD(FromRU(value.Left, unitType, dpiX), FromRU(value.Top, unitType, dpiY), FromRU(value.Right, unitType, dpiX), FromRU(value.Bottom, unitType, dpiY));
		}

		/// <summary>
		/// Flows the content onto pages, raising PageAdded for each page as it is filled and
		/// LongOperation with the share of content done; when the page count is known, every footer
		/// becomes "Page n of m" (PageChanged), then DocumentEnded.
		/// </summary>
		public void Generate(RefreshModeEnum refreshMode)
		{
			Pages.Clear();
			Outlines.Clear();
			GeneratingComplete = 0;
			C1Page page = null;
			var pendingOutline = new List<OutlineNode>();
			for (int n = 0; n <= _content.Count; n++)
			{
				string line = n < _content.Count ? _content[n] : null;
				if (page != null && (line == null || line == "page:" || page.Lines.Count >= LinesPerPage))
				{
					AddPage(page, (double)n / (_content.Count + 1));
					page = null;
				}
				if (line == null)
					break;
				if (line == "page:")
					continue;
				if (line.StartsWith("outline:") || line.StartsWith("outline2:"))
				{
					var node = new OutlineNode { Caption = line.Substring(line.IndexOf(':') + 1).Trim() };
					if (line.StartsWith("outline2:") && Outlines.Count > 0)
						Outlines[Outlines.Count - 1].Children.Add(node);
					else
						Outlines.Add(node);
					pendingOutline.Add(node);
					continue;
				}
				foreach (string part in Wrap(line.StartsWith("text:") ? line.Substring(5).TrimStart() : line))
				{
					if (page != null && page.Lines.Count >= LinesPerPage)
					{
						AddPage(page, (double)n / (_content.Count + 1));
						page = null;
					}
					if (page == null)
					{
						page = new C1Page(Pages.Count);
						if (Pages.Count == 0 && !string.IsNullOrEmpty(_title))
						{
							page.Lines.Add(_title);
							page.Lines.Add("");
							page.TitleLines = 2;
						}
					}
					foreach (var node in pendingOutline)
						node.Location.Page = page;
					pendingOutline.Clear();
					page.Lines.Add(part);
				}
			}
			foreach (var node in pendingOutline)
				node.Location.Page = Pages.Count > 0 ? Pages[Pages.Count - 1] : null;
			foreach (C1Page p in Pages)
			{
				p.Footer = string.Format("Page {0} of {1}", p.Index + 1, Pages.Count);
				PageChanged?.Invoke(this, new PageEventArgs(p));
			}
			GeneratingComplete = 1;
			DocumentEnded?.Invoke(this, EventArgs.Empty);
		}

		private void AddPage(C1Page page, double complete)
		{
			page.Footer = string.Format("Page {0}", page.Index + 1);
			Pages.Add(page);
			PageAdded?.Invoke(this, new PageEventArgs(page));
			GeneratingComplete = complete;
			LongOperation?.Invoke(this, new LongOperationEventArgs(complete));
		}

		private static IEnumerable<string> Wrap(string line)
		{
			while (line.Length > CharsPerLine)
			{
				int cut = line.LastIndexOf(' ', CharsPerLine);
				if (cut <= 0)
					cut = CharsPerLine;
				yield return line.Substring(0, cut);
				line = line.Substring(cut).TrimStart();
			}
			yield return line;
		}

		/// <summary>Writes the document as a one-report definition file.</summary>
		public void Save(string fileName)
		{
			var sb = new StringBuilder();
			sb.Append("report: ").AppendLine(_name);
			if (_title != null)
				sb.Append("title: ").AppendLine(_title);
			foreach (string line in _content)
				sb.AppendLine(line);
			File.WriteAllText(fileName, sb.ToString());
		}

		/// <summary>Reads a file written by Save and lays it out again.</summary>
		public void Load(string fileName)
		{
			C1.C1Report.C1Report.Read(fileName, null, this);
			Generate(RefreshModeEnum.InitialSynchronous);
		}

		/// <summary>Exports the pages' text to a .txt file, or to an .htm/.html page.</summary>
		public void Export(string fileName)
		{
			string ext = Path.GetExtension(fileName).ToLowerInvariant();
			bool html = ext == ".htm" || ext == ".html";
			if (!html && ext != ".txt")
				throw new NotSupportedException("Unsupported export format: " + ext);
			var sb = new StringBuilder();
			if (html)
				sb.Append("<html><head><title>").Append(System.Net.WebUtility.HtmlEncode(_title ?? _name)).AppendLine("</title></head><body>");
			foreach (C1Page p in Pages)
			{
				string text = string.Join(Environment.NewLine, p.Lines) + Environment.NewLine + Environment.NewLine + p.Footer + Environment.NewLine;
				if (html)
					sb.Append("<pre style=\"page-break-after: always\">").Append(System.Net.WebUtility.HtmlEncode(text)).AppendLine("</pre>");
				else
					sb.Append(text).Append('\f');
			}
			if (html)
				sb.AppendLine("</body></html>");
			File.WriteAllText(fileName, sb.ToString());
		}
	}
}

namespace C1.C1Preview.Util
{
	/// <summary>A run of words of one text line: its text, bounds, and each word's start and left.</summary>
	[Serializable]
	public class TextWordsRunInfo
	{
		public string Text;
		public RectangleF Bounds;
		public int[] WordStarts;
		public float[] WordLefts;
	}
}
