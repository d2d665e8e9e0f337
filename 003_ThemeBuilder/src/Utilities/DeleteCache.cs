using System;
using System.IO;

namespace ThemeBuilder.Utilities
{
    /// <summary>
    /// Clears the browser's cached files, so a reloaded preview reads the edited styles again.
    /// Only Windows keeps the embedded browser's cache in the InternetCache folder; elsewhere that
    /// folder is the user's general cache and is left alone.
    /// </summary>
    internal static class DeleteCache
    {
        internal static void ClearCache()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            DirectoryInfo cache = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));
            if (!cache.Exists)
                return;
            foreach (FileInfo file in cache.GetFiles("*", SearchOption.AllDirectories))
            {
                try
                {
                    file.Delete();
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
