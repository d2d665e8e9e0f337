/*
 * Copies, deletes, renames and writes the files and folders of visual styles. Before a file is
 * replaced or deleted, its attributes are reset to Normal so a read-only target does not block the
 * call. CopyDirectory walks a folder tree recursively and hands each file to CopyFile. CopyFile
 * compares normalized paths through DirectoryPathsEqual and skips copying a file onto itself. The
 * delete helpers do nothing for a missing path, while the rename helpers pass straight to
 * File.Move and Directory.Move.
 */
using System;
using System.IO;
using System.Text;

namespace ThemeBuilder.Utilities
{
    /// <summary>
    /// File and folder operations on the visual style folders.
    /// </summary>
    internal static class FileUtility
    {
        /// <summary>
        /// Copies a folder with its files and subfolders; existing files are replaced when overwrite is true.
        /// </summary>
        internal static void CopyDirectory(string sourcePath, string destPath, bool overwrite)
        {
            DirectoryInfo source = new DirectoryInfo(sourcePath);
            // A missing source returns at once, without creating the destination folder.
            if (!source.Exists)
                return;
            Directory.CreateDirectory(destPath);
            foreach (FileInfo file in source.GetFiles())
            {
                string dest = Path.Combine(destPath, file.Name);
                // With overwrite false, a file already at the destination is kept, but subfolders
                // are still walked and their new files copied.
                if (overwrite || !File.Exists(dest))
                    CopyFile(file.FullName, dest);
            }
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                // Recurses depth-first, so each subfolder is recreated under the same name below
                // destPath.
                CopyDirectory(dir.FullName, Path.Combine(destPath, dir.Name), overwrite);
            }
        }

        /// <summary>
        /// Copies a file over any existing one, creating the target folder.
        /// </summary>
        internal static void CopyFile(string sourceFile, string destFile)
        {
            // Returns early when both paths name the same file, for example "C:\a\b.css" and
            // "c:/a/B.css". File.Copy onto itself would fail.
            if (DirectoryPathsEqual(sourceFile, destFile))
                return;
            string dir = Path.GetDirectoryName(destFile);
            // A destination with no folder part gives an empty or null directory name, which
            // Directory.CreateDirectory would reject, so the folder step is skipped.
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            if (File.Exists(destFile))
                File.SetAttributes(destFile, FileAttributes.Normal);
            File.Copy(sourceFile, destFile, true);
        }

        internal static void DeleteDirectory(string path)
        {
            // Deletes recursively, with all contents; a missing folder is ignored.
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        internal static void DeleteFolder(string path)
        {
            // Same as DeleteDirectory.
            DeleteDirectory(path);
        }

        internal static void DeleteFile(string path)
        {
            // A missing file is ignored; resetting the attributes first lets a read-only file be
            // deleted.
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Whether two paths name the same place, whatever their separators, case or trailing separator.
        /// </summary>
        internal static bool DirectoryPathsEqual(string path1, string path2)
        {
            return string.Equals(Normalize(path1), Normalize(path2), StringComparison.OrdinalIgnoreCase);
        }

        private static string Normalize(string path)
        {
            // Turns backslashes into the platform separator, makes the path absolute and drops
            // trailing separators, so "C:\Styles\" and "C:\Styles" compare equal.
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar);
        }

        internal static bool FoldExist(string path)
        {
            return Directory.Exists(path);
        }

        internal static void RenameFile(string sourcePath, string destPath)
        {
            // File.Move throws if destPath already exists.
            File.Move(sourcePath, destPath);
        }

        internal static void RenameFold(string sourcePath, string destPath)
        {
            // Directory.Move throws if destPath already exists.
            Directory.Move(sourcePath, destPath);
        }

        internal static void WriteAllText(string path, string content, Encoding encoding)
        {
            // Resetting a read-only file's attributes lets File.WriteAllText replace its whole
            // content.
            if (File.Exists(path))
                File.SetAttributes(path, FileAttributes.Normal);
            File.WriteAllText(path, content, encoding);
        }
    }
}
