// Stand-in for the report engine's report (outside code that cannot be had here). A plain
// working replacement: it reads report definition files of its own plain text format, lists their
// reports and renders one into its print document (C1Preview.cs). The format, one item a line:
//   report: NAME        starts a report (lines before the first one are comments)
//   title: TEXT         the report's title, at the top of its first page
//   outline: TEXT       an outline entry pointing at the page of the next text line
//   outline2: TEXT      the same, as a child of the last outline entry
//   page:               a page break
//   text: TEXT          a text line (any other line is a text line too; long lines wrap)
using System;
using System.Collections.Generic;
using System.IO;
using C1.C1Preview;

namespace C1.C1Report
{
	public class C1Report
	{
		private readonly C1PrintDocument _doc = new C1PrintDocument();

		public C1Report()
		{
			_doc.LongOperation += (sender, e) => LongOperation?.Invoke(this, e);
		}

		public event LongOperationEventHandler LongOperation;

		public string ReportName { get; set; }

		public C1PrintDocument C1DocumentInternal { get { return _doc; } }

		public static string[] GetReportList(string fileName)
		{
			var names = new List<string>();
			foreach (string line in File.ReadAllLines(fileName))
				if (line.StartsWith("report:"))
					names.Add(line.Substring(7).Trim());
			return names.ToArray();
		}

		public void Load(string fileName, string reportName)
		{
			Read(fileName, reportName, _doc);
			ReportName = reportName;
		}

		/// <summary>Generates the loaded report's pages, raising the document's events.</summary>
		public void Render()
		{
			_doc.Generate(RefreshModeEnum.InitialSynchronous);
		}

		/// <summary>Loads report reportName (the first one when null) of a definition file into doc.</summary>
		internal static void Read(string fileName, string reportName, C1PrintDocument doc)
		{
			string name = null, title = null;
			List<string> content = null;
			foreach (string line in File.ReadAllLines(fileName))
			{
				if (line.StartsWith("report:"))
				{
					if (content != null)
						break;
					name = line.Substring(7).Trim();
					if (reportName == null || name == reportName)
						content = new List<string>();
				}
				else if (content != null && line.StartsWith("title:"))
					title = line.Substring(6).Trim();
				else if (content != null)
					content.Add(line);
			}
			if (content == null)
				throw new ArgumentException(string.Format("Report '{0}' not found in '{1}'.", reportName, Path.GetFileName(fileName)));
			doc.SetContent(name, title, content);
		}
	}
}
