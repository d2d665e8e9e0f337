/*
 * Helpers for the report service. They convert a print document's outline tree into the
 * OutlineEntry tree, read a file with a few retries, and delete or empty work files and
 * directories. Messages go to ServiceCache.LogWarning and LogError.
 */
using System;
using System.IO;
using C1.C1Report;
using C1.C1Preview;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
	static class Util
	{
		public static DocumentOutline MakeDocumentOutline(C1PrintDocument doc, string documentKey)
		{
			DocumentOutline result = new DocumentOutline();
			result.documentKey = documentKey;

			// With no outlines, oes is left null rather than set to an empty array.
			if (doc.Outlines != null && doc.Outlines.Count > 0)
			{
				result.oes = new OutlineEntry[doc.Outlines.Count];

				FillOutlineEntryChildren(doc.Outlines, result.oes);
			}

			return result;
		}

		/// <summary>
		/// Fills entries in place, one per node in the same order, keeping the caption and the
		/// index of the page the node points to. Children recurse into a new array of matching
		/// size, and the caller must size entries to nodes.Count.
		/// </summary>
		private static void FillOutlineEntryChildren(OutlineNodeCollection nodes, OutlineEntry[] entries)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				OutlineNode node = nodes[i];
				OutlineEntry entry = new OutlineEntry();
				entry.text = node.Caption;
				entry.p = node.Location.Page.Index;
				if (node.Children != null && node.Children.Count > 0)
				{
					entry.oes = new OutlineEntry[node.Children.Count];
					FillOutlineEntryChildren(node.Children, entry.oes);
				}

				entries[i] = entry;
			}
		}

		public static byte[] ReadFileData(string fn)
		{
			// A missing file returns null at once, with no retries.
			if (!File.Exists(fn))
				return null;

			byte[] fileData;

			// Up to five reads with a 100 ms sleep after each failed one, so a file that never
			// becomes readable costs about half a second before null. Any exception counts as a
			// failed attempt.
			for (int i = 0; i < 5; i++)
			{
				try
				{
					fileData = File.ReadAllBytes(fn);
					return fileData;
				}
				catch
				{
					System.Threading.Thread.Sleep(100);
				}
			}

			return null;      // no luck...
		}

		public static void DeleteWorkFile(string path)
		{
			try
			{
				// File.Delete does not throw for a file that is already gone; any other failure is
				// passed to LogWarning and never reaches the caller.
				System.IO.File.Delete(path);
			}
			catch (System.Exception ex)
			{
				ServiceCache.LogWarning(string.Format(
					"Could not delete work file {0}: {1}",
					path,
					ex.Message));
			}
		}

		public static void DeleteWorkDir(string path, bool throwErrors)
		{
			ServiceCache.LogWarning("Deleting work directory: " + path + "...");

			try
			{
				System.IO.Directory.Delete(path, true);
			}
			catch (System.Exception ex)
			{
				// With throwErrors set, the original exception is rethrown with its stack after
				// LogError; otherwise only LogWarning sees it.
				if (throwErrors)
				{
					ServiceCache.LogError(string.Format(
						"Could not delete work file {0}: {1}",
						path,
						ex.Message));
					throw;
				}
				else
				{
					ServiceCache.LogWarning(string.Format(
						"Could not delete work file {0}: {1}",
						path,
						ex.Message));
				}
			}
		}

		/// <summary>
		/// Empties 'path' dir. by deleting all files and subdirs from it,
		/// and creates it if it does not exist.
		/// </summary>
		public static void RecreateWorkDir(string path)
		{
			ServiceCache.LogWarning(string.Format("RecreateWorkDir: called for {0}...", path));

			System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);
			if (di.Exists)
			{
				ServiceCache.LogWarning(string.Format("RecreateWorkDir: deleting {0}...", path));

				// The directory's contents are deleted rather than the directory itself, so the
				// path keeps existing; exceptions here propagate to the caller.
				System.IO.FileInfo[] rgFiles = di.GetFiles();
				foreach (System.IO.FileInfo fi in rgFiles)
					fi.Delete();

				System.IO.DirectoryInfo[] rgDirs = di.GetDirectories();
				foreach (System.IO.DirectoryInfo d in rgDirs)
					d.Delete(true);

				ServiceCache.LogWarning(string.Format("RecreateWorkDir: deleted {0} - DONE.", path));
				// Refresh updates the cached state before Create, which does nothing if the
				// directory already exists.
				di.Refresh();
			}

			ServiceCache.LogWarning(string.Format("RecreateWorkDir: creating {0}...", path));
			di.Create();

			ServiceCache.LogWarning(string.Format("RecreateWorkDir: created {0} - DONE.", path));
		}
	}
}
