using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using C1.C1Preview;
using C1.C1Preview.Util;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
	/// <summary>
	/// One report document in the server cache. It is generated in the background (GenerateDoc);
	/// each page's data goes into a zip in the document's own work directory, page images are made
	/// from it on request, and the finished document is kept as a file for export.
	/// </summary>
	internal class CachedDocument
	{
		/// <summary>
		/// Size and margins of a page in pixels at the document's Dpi; the generation grows each
		/// time the page is laid out again.
		/// </summary>
		public class PageInfo
		{
			private SizeD _size;
			private OffsetsD _margins;
			private int _generation;

			public PageInfo(SizeD size, OffsetsD margins)
			{
				_size = size;
				_margins = margins;
			}

			public SizeD Size { get { return _size; } }
			public OffsetsD Margins { get { return _margins; } }
			public int Generation { get { return _generation; } }

			public void IncrementGeneration()
			{
				Interlocked.Increment(ref _generation);
			}
		}

		/// <summary>
		/// Pages Start to End (inclusive) that share one generation. A status cookie keeps the runs
		/// the client was told about, so the next status can list the pages changed since.
		/// </summary>
		public class PageGenRun
		{
			public int Start;
			public int End;
			public int Generation;
		}

		private static readonly string[] s_exportFormats = { "txt", "html" };
		private static int s_cookieCount;

		private readonly string _key;
		private readonly string _fileName;
		private readonly string _reportName;
		private readonly string _workDir;
		private readonly string _workUrl;
		private readonly ViewType _viewType;
		private readonly DateTime _created = DateTime.Now;
		private readonly object _syncRoot = new object();
		private readonly object _zipLock = new object();
		private readonly object _imageLock = new object();
		// the generation of each page written to the zip
		private readonly Dictionary<int, int> _zipped = new Dictionary<int, int>();
		private readonly ReaderWriterLockSlim _c1dLock = new ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion);
		private readonly List<PageInfo> _pageInfos = new List<PageInfo>();
		private DocumentOutline _outline;
		private int _pageCount;
		private int _percentComplete;
		private string _c1dPath;

		private CachedDocument(string key, string fileName, string reportName, string workDir, string workUrl, ViewType viewType)
		{
			_key = key;
			_fileName = fileName;
			_reportName = reportName;
			_workDir = workDir;
			_workUrl = workUrl;
			_viewType = viewType;
		}

		public string Key { get { return _key; } }
		public string FileName { get { return _fileName; } }
		public string ReportName { get { return _reportName; } }
		public string WorkDir { get { return _workDir; } }
		public string WorkUrl { get { return _workUrl; } }
		public ViewType ViewType { get { return _viewType; } }
		public object SyncRoot { get { return _syncRoot; } }
		public int Dpi { get { return 96; } }
		public List<PageInfo> PageInfos { get { return _pageInfos; } }

		/// <summary>
		/// Set when generation ends; until then an empty outline marked as generating.
		/// </summary>
		public DocumentOutline Outline
		{
			get
			{
				DocumentOutline outline = _outline;
				if (outline == null)
				{
					outline = new DocumentOutline();
					outline.documentKey = _key;
					outline.isGenerating = true;
				}
				return outline;
			}
			set { _outline = value; }
		}

		/// <summary>
		/// The cached document of a file and report, or a new one whose generation starts now (from
		/// the service's own document when it has one). Null, with the loader's message in error,
		/// when the report cannot be loaded.
		/// </summary>
		public static CachedDocument GetCachedDocument(ServiceCache scache, string fileName, string reportName, ref string error)
		{
			HttpContext context = HttpContext.Current;
			string key = scache.GetDocumentKey(fileName, reportName);
			lock (typeof(CachedDocument))
			{
				CachedDocument cdoc = CacheHandler.GetCachedDocument(key, context);
				if (cdoc != null)
					return cdoc;

				C1.C1Report.C1Report rep = scache.Document as C1.C1Report.C1Report;
				C1PrintDocument doc = scache.Document as C1PrintDocument;
				if (rep == null && doc == null)
				{
					try
					{
						rep = new C1.C1Report.C1Report();
						rep.Load(fileName, reportName);
					}
					catch (Exception ex)
					{
						error = ex.Message;
						return null;
					}
				}

				// nothing of an earlier document under this key may stay: its page request queue,
				// page keys, images, print document and errors (keys made from the key, or in its work dir)
				Regex ofKey = new Regex(@"(^|[_\\])" + Regex.Escape(key) + @"($|[-_.\\])");
				List<string> old = new List<string>();
				foreach (System.Collections.DictionaryEntry entry in context.Cache)
					if (ofKey.IsMatch((string)entry.Key))
						old.Add((string)entry.Key);
				foreach (string oldKey in old)
					context.Cache.Remove(oldKey);
				string workDir = KeyMaker.FilePath(scache.WorkDir, key);
				Util.RecreateWorkDir(workDir);
				cdoc = new CachedDocument(key, fileName, reportName, workDir, KeyMaker.FileUrl(scache.WorkUrl, key), scache.ViewType);
				CacheHandler.Add(cdoc, scache.ReportCache);
				GenerateDoc.StartGenerateDocument(scache, new CachedDocumentInfo(cdoc, rep != null ? rep.C1DocumentInternal : doc, context), rep, doc);
				return cdoc;
			}
		}

		public static CachedDocument GetCachedDocument(string documentKey)
		{
			return CacheHandler.GetCachedDocument(documentKey);
		}

		/// <summary>
		/// ExportToFile answers a file's URL, or this "error:" text.
		/// </summary>
		public static string ExportToFileError(string error)
		{
			return "error:" + error;
		}

		public void SetPercentComplete(int percentComplete)
		{
			_percentComplete = percentComplete;
		}

		public void IncreaseCurrentPageCount()
		{
			_pageCount++;
		}

		public DocumentStatus GetDocumentStatus(string cookie)
		{
			DocumentStatus ds = new DocumentStatus();
			int[] generations;
			lock (_syncRoot)
			{
				ds.documentKey = _key;
				ds.exportFormats = (string[])s_exportFormats.Clone();
				ds.percentComplete = _percentComplete;
				ds.isGenerating = _percentComplete < 100;
				ds.state = ds.isGenerating ? GeneratingState.GeneratingPages : GeneratingState.Ready;
				ds.name = _reportName;
				ds.created = _created;
				ds.pageCount = _pageCount;
				ds.type = _viewType;
				generations = new int[_pageInfos.Count];
				List<PageRangeSizeInfo> sizes = new List<PageRangeSizeInfo>();
				for (int i = 0; i < _pageInfos.Count; i++)
				{
					generations[i] = _pageInfos[i].Generation;
					int w = (int)Math.Round(_pageInfos[i].Size.Width);
					int h = (int)Math.Round(_pageInfos[i].Size.Height);
					PageRangeSizeInfo last = sizes.Count > 0 ? sizes[sizes.Count - 1] : null;
					if (last != null && last.w == w && last.h == h)
						last.e = i;
					else
						sizes.Add(new PageRangeSizeInfo() { s = i, e = i, w = w, h = h });
				}
				if (sizes.Count > 0)
				{
					ds.w = sizes[0].w;
					ds.h = sizes[0].h;
				}
				ds.pageSizes = sizes.ToArray();
			}

			List<PageGenRun> runs = new List<PageGenRun>();
			for (int i = 0; i < generations.Length; i++)
			{
				if (runs.Count > 0 && runs[runs.Count - 1].Generation == generations[i])
					runs[runs.Count - 1].End = i;
				else
					runs.Add(new PageGenRun() { Start = i, End = i, Generation = generations[i] });
			}

			List<PageGenRun> seen = string.IsNullOrEmpty(cookie) ? null : CacheHandler.GetPageGenRuns(cookie);
			if (seen != null)
			{
				List<int> changed = new List<int>();
				bool same = seen.Count == runs.Count;
				foreach (PageGenRun run in seen)
				{
					for (int i = run.Start; i <= run.End && i < generations.Length; i++)
					{
						if (generations[i] != run.Generation)
							changed.Add(i);
					}
				}
				for (int i = 0; same && i < runs.Count; i++)
					same = seen[i].Start == runs[i].Start && seen[i].End == runs[i].End && seen[i].Generation == runs[i].Generation;
				ds.changedPages = changed.ToArray();
				if (same)
				{
					ds.cookie = cookie;
					return ds;
				}
			}
			ds.cookie = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}-page-gen-runs-{1}", _key, Interlocked.Increment(ref s_cookieCount));
			CacheHandler.Add(ds.cookie, _key, runs);
			return ds;
		}

		/// <summary>
		/// Writes a page's data into the document's page zip, replacing an older generation of it;
		/// a file that is busy is tried again until the service's file timeout.
		/// </summary>
		public void RetryAddCachedPageToZip(CachedPageData cpd, C1PrintDocument c1doc, HttpContext context)
		{
			byte[] data;
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, cpd);
				data = ms.ToArray();
			}
			string zipPath = KeyMaker.PageZipPath(_workDir, _key);
			string entryName = KeyMaker.PageZipEntry(cpd.PageIndex);
			for (int waited = 0; ; waited += ServiceCache.c_fileWaitMsec)
			{
				try
				{
					lock (_zipLock)
					{
						using (FileStream fs = new FileStream(zipPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
						using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Update))
						{
							ZipArchiveEntry old = zip.GetEntry(entryName);
							if (old != null)
								old.Delete();
							using (Stream s = zip.CreateEntry(entryName).Open())
								s.Write(data, 0, data.Length);
						}
						int oldGeneration;
						// images of the older generation depend on its page key and go with it
						if (_zipped.TryGetValue(cpd.PageIndex, out oldGeneration) && oldGeneration != cpd.Generation)
							CacheHandler.Remove(KeyMaker.CachedDocumentPageKey(_key, cpd.PageIndex, oldGeneration), context);
						_zipped[cpd.PageIndex] = cpd.Generation;
					}
					return;
				}
				catch (IOException)
				{
					if (waited >= ServiceCache.c_fileTimeoutMsec)
						throw;
					Thread.Sleep(ServiceCache.c_fileWaitMsec);
				}
			}
		}

		/// <summary>
		/// The page's data of that generation from the zip, or null while it is not there.
		/// </summary>
		private CachedPageData GetPageFromZip(int pageIndex, int generation)
		{
			lock (_zipLock)
			{
				int zipped;
				if (!_zipped.TryGetValue(pageIndex, out zipped) || zipped != generation)
					return null;
				using (FileStream fs = new FileStream(KeyMaker.PageZipPath(_workDir, _key), FileMode.Open, FileAccess.Read, FileShare.Read))
				using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Read))
				using (Stream s = zip.GetEntry(KeyMaker.PageZipEntry(pageIndex)).Open())
					return (CachedPageData)new BinaryFormatter().Deserialize(s);
			}
		}

		/// <summary>
		/// Keeps the generated document as a file, and the document itself in the cache for a while,
		/// for export.
		/// </summary>
		public void CacheC1d(C1PrintDocument doc, HttpContext context)
		{
			string path = KeyMaker.FilePath(_workDir, KeyMaker.C1dFileName(_key, ".c1d"));
			_c1dLock.EnterWriteLock();
			try
			{
				doc.Save(path);
			}
			finally
			{
				_c1dLock.ExitWriteLock();
			}
			CacheHandler.Add(new CachedC1d(path, _c1dLock), _key, context);
			CacheHandler.Add(KeyMaker.CachedC1DocKey(_key), new CachedC1Doc(doc), this, context);
			_c1dPath = path;
		}

		/// <summary>
		/// Markup of those of the pages whose data are in the zip, with images at dpi (steps times
		/// the document's Dpi); the others are queued for the generating thread and left out, so the
		/// client asks for them again.
		/// </summary>
		public List<PageImageMarkup> GetPagesFromZip(List<int> pageIndices, double steps, int dpi, bool noTextMarkup, bool printTarget)
		{
			HttpContext context = HttpContext.Current;
			List<PageImageMarkup> result = new List<PageImageMarkup>();
			foreach (int pageIndex in pageIndices)
			{
				PageInfo pi = null;
				lock (_syncRoot)
				{
					if (pageIndex >= 0 && pageIndex < _pageInfos.Count)
						pi = _pageInfos[pageIndex];
				}
				CachedPageData cpd = pi == null ? null : GetPageFromZip(pageIndex, pi.Generation);
				if (cpd == null)
				{
					if (pageIndex >= 0)
						PageRequestQueue.Push(context, _key, pageIndex);
					continue;
				}

				string imageFileName = PageImageFileName(pageIndex, dpi, printTarget);
				CachedPageImage cpi = GetCachedPageImage(cpd, imageFileName, steps, dpi, printTarget);
				PageImageMarkup pim = new PageImageMarkup();
				pim.idx = pageIndex;
				pim.w = cpi.Size.Width;
				pim.h = cpi.Size.Height;
				pim.imageUrl = KeyMaker.FileUrl(_workUrl, imageFileName);
				if (!noTextMarkup && cpd.TextRunInfos != null)
				{
					List<TextRunMarkup> texts = new List<TextRunMarkup>();
					foreach (TextWordsRunInfo run in cpd.TextRunInfos)
						texts.Add(MakeTextRunMarkup(run, 0, run.Text.Length, steps));
					pim.texts = texts.ToArray();
				}
				result.Add(pim);
			}
			return result;
		}

		private string PageImageFileName(int pageIndex, int dpi, bool printTarget)
		{
			return KeyMaker.PageImageFileName(_key, pageIndex, dpi, (printTarget ? "_print" : "") + ServiceCache.c_imageExt);
		}

		/// <summary>
		/// The page's picture played from its metafile on white; for print the text is drawn too,
		/// since the screen shows it from the text markup.
		/// </summary>
		private CachedPageImage GetCachedPageImage(CachedPageData cpd, string imageFileName, double steps, int dpi, bool printTarget)
		{
			string path = KeyMaker.FilePath(_workDir, imageFileName);
			lock (_imageLock)
			{
				CachedPageImage cpi = CacheHandler.GetCachedPageImage(path);
				if (cpi != null && File.Exists(path))
					return cpi;

				Size size = new Size((int)Math.Round(cpd.Size.Width * steps), (int)Math.Round(cpd.Size.Height * steps));
				using (Bitmap bmp = new Bitmap(size.Width, size.Height))
				{
					bmp.SetResolution(dpi, dpi);
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.Clear(Color.White);
						if (cpd.MetafileData != null && cpd.MetafileData.Length > 0)
						{
							using (Metafile mf = new Metafile(new MemoryStream(cpd.MetafileData)))
								g.DrawImage(mf, 0, 0, size.Width, size.Height);
						}
						if (printTarget && cpd.TextRunInfos != null)
						{
							foreach (TextWordsRunInfo run in cpd.TextRunInfos)
							{
								using (Font font = new Font(FontFamily.GenericMonospace, (float)(run.Bounds.Height * steps / 1.4), GraphicsUnit.Pixel))
								{
									for (int i = 0; i < run.WordStarts.Length; i++)
									{
										int end = i + 1 < run.WordStarts.Length ? run.WordStarts[i + 1] : run.Text.Length;
										g.DrawString(run.Text.Substring(run.WordStarts[i], end - run.WordStarts[i]), font, Brushes.Black,
											(float)(run.WordLefts[i] * steps), (float)(run.Bounds.Y * steps));
									}
								}
							}
						}
					}
					// through a stream: System.Drawing's own file writing takes the path as it is
					using (FileStream fs = new FileStream(path, FileMode.Create))
						bmp.Save(fs, ImageFormat.Png);
				}
				cpi = new CachedPageImage(path, size);
				CacheHandler.Add(cpi, _key, KeyMaker.CachedDocumentPageKey(_key, cpd.PageIndex, cpd.Generation));
				return cpi;
			}
		}

		/// <summary>
		/// Characters start to start+length of a run, in pixels at steps times the Dpi. p holds the
		/// x,y of each word in it, ix the index in text where that word starts.
		/// </summary>
		private static TextRunMarkup MakeTextRunMarkup(TextWordsRunInfo run, int start, int length, double steps)
		{
			double charWidth = run.Text.Length > 0 ? run.Bounds.Width / run.Text.Length : 0;
			TextRunMarkup trm = new TextRunMarkup();
			trm.x = (int)Math.Round((run.Bounds.X + charWidth * start) * steps);
			trm.y = (int)Math.Round(run.Bounds.Y * steps);
			trm.w = (int)Math.Round(charWidth * length * steps);
			trm.h = (int)Math.Round(run.Bounds.Height * steps);
			trm.text = run.Text.Substring(start, length);
			List<int> p = new List<int>();
			List<int> ix = new List<int>();
			for (int i = 0; i < run.WordStarts.Length; i++)
			{
				if (run.WordStarts[i] >= start && run.WordStarts[i] < start + length)
				{
					p.Add((int)Math.Round(run.WordLefts[i] * steps));
					p.Add(trm.y);
					ix.Add(run.WordStarts[i] - start);
				}
			}
			trm.p = p.ToArray();
			trm.ix = ix.ToArray();
			return trm;
		}

		/// <summary>
		/// The hits in the text of the pages made so far, each with its page and its place at the
		/// document's Dpi; a regular expression when useRegExp, else plain text.
		/// </summary>
		public SearchResults SearchText(string query, bool caseSensitive, bool useRegExp)
		{
			SearchResults sr = new SearchResults();
			sr.documentKey = _key;
			sr.query = query;
			List<SearchEntry> entries = new List<SearchEntry>();
			int[] generations;
			lock (_syncRoot)
			{
				sr.isGenerating = _percentComplete < 100;
				generations = new int[_pageInfos.Count];
				for (int i = 0; i < generations.Length; i++)
					generations[i] = _pageInfos[i].Generation;
			}
			Regex regex = useRegExp ? new Regex(query, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase) : null;
			for (int pageIndex = 0; pageIndex < generations.Length && !string.IsNullOrEmpty(query); pageIndex++)
			{
				CachedPageData cpd = GetPageFromZip(pageIndex, generations[pageIndex]);
				if (cpd == null)
				{
					sr.isGenerating = true;
					continue;
				}
				foreach (TextWordsRunInfo run in cpd.TextRunInfos)
				{
					List<KeyValuePair<int, int>> hits = new List<KeyValuePair<int, int>>();
					if (regex != null)
					{
						foreach (Match m in regex.Matches(run.Text))
						{
							if (m.Length > 0)
								hits.Add(new KeyValuePair<int, int>(m.Index, m.Length));
						}
					}
					else
					{
						foreach (int idx in TextSearchUtil.FindTextInstances(query, run.Text, 0, Int32.MaxValue, Int32.MaxValue, true, caseSensitive, false))
							hits.Add(new KeyValuePair<int, int>(idx, query.Length));
					}
					foreach (KeyValuePair<int, int> hit in hits)
					{
						SearchEntry se = new SearchEntry();
						se.text = run.Text;
						se.p = pageIndex;
						se.tr = new TextRunMarkup[] { MakeTextRunMarkup(run, hit.Key, hit.Value, 1) };
						entries.Add(se);
					}
				}
			}
			sr.ses = entries.ToArray();
			sr.count = entries.Count;
			return sr;
		}

		/// <summary>
		/// Page pageIndex as PNG bytes at dpi, or null while the page is not ready.
		/// </summary>
		public byte[] GetPageImage(int dpi, int pageIndex, bool printTarget)
		{
			List<PageImageMarkup> pages = GetPagesFromZip(new List<int>(new int[] { pageIndex }), (double)dpi / Dpi, dpi, true, printTarget);
			if (pages.Count == 0)
				return null;
			return Util.ReadFileData(KeyMaker.FilePath(_workDir, PageImageFileName(pageIndex, dpi, printTarget)));
		}

		/// <summary>
		/// Exports the generated document to a file in the work directory, in one of the formats the
		/// status lists, and answers its URL.
		/// </summary>
		public string ExportToFile(string format)
		{
			if (Array.IndexOf(s_exportFormats, format) < 0)
				return ExportToFileError("unknown export format: " + format);
			// the document file is written just after generation reports 100 percent
			for (int waited = 0; _c1dPath == null; waited += ServiceCache.c_fileWaitMsec)
			{
				if (waited >= ServiceCache.c_fileTimeoutMsec)
					return ExportToFileError("the document is still being generated");
				Thread.Sleep(ServiceCache.c_fileWaitMsec);
			}
			string fileName = KeyMaker.C1dFileName(_key, "." + format);
			try
			{
				string c1docKey = KeyMaker.CachedC1DocKey(_key);
				CachedC1Doc cc1doc = CacheHandler.GetCachedC1Doc(c1docKey);
				if (cc1doc == null)
				{
					C1PrintDocument doc = new C1PrintDocument();
					_c1dLock.EnterReadLock();
					try
					{
						doc.Load(_c1dPath);
					}
					finally
					{
						_c1dLock.ExitReadLock();
					}
					cc1doc = new CachedC1Doc(doc);
					CacheHandler.Add(c1docKey, cc1doc, this, HttpContext.Current);
				}
				lock (cc1doc.SyncRoot)
					cc1doc.C1Doc.Export(KeyMaker.FilePath(_workDir, fileName));
			}
			catch (Exception ex)
			{
				return ExportToFileError(ex.Message);
			}
			return KeyMaker.FileUrl(_workUrl, fileName);
		}
	}
}
