using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ThemeBuilder.Utilities;

namespace ThemeBuilder
{
    /// <summary>
    /// The program's folders and the lookups shared by its panels. The program's own files sit
    /// beside its assembly: the control templates and trees in Config, the included visual styles
    /// in VisualStyles, and the preview site in Pages. The site serves its own VisualStyles folder,
    /// which is where styles are edited before they are saved. Paths are written with backslashes,
    /// as the panels split them on that character (Mono reads them with MONO_IOMAP=all).
    /// </summary>
    internal static class FoxyVSDHelper
    {
        /// <summary>
        /// Style name to the folder that holds it. Included styles are keyed "Include_" + name.
        /// </summary>
        internal static readonly Hashtable AbsolutePathsForVisualStyle = new Hashtable();

        internal static readonly MakeUniqueNames MakeUniqueNames = new MakeUniqueNames();

        /// <summary>
        /// The CSS properties a child element takes from its parent.
        /// </summary>
        internal static readonly HashSet<string> InheritableCSSProperties = new HashSet<string>(new string[] {
            "color", "cursor", "direction", "font", "font-family", "font-size", "font-style", "font-variant",
            "font-weight", "letter-spacing", "line-height", "list-style", "list-style-image", "list-style-position",
            "list-style-type", "quotes", "text-align", "text-indent", "text-transform", "visibility",
            "white-space", "word-spacing", "border-collapse", "border-spacing", "caption-side", "empty-cells" },
            StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The site's virtual folder name in the preview pages' addresses.
        /// </summary>
        internal const string VirtualWebSiteName = "ThemeBuilder";

        internal static string FoxyVSDPath
        {
            // CodeBase names the installed file even where the assembly runs from a shadow copy.
            get { return Path.GetDirectoryName(new Uri(typeof(FoxyVSDHelper).Assembly.CodeBase).LocalPath).Replace('/', '\\'); }
        }

        internal static string ConfigFilePath
        {
            get { return FoxyVSDPath + "\\Config"; }
        }

        internal static string PagesPath
        {
            get { return FoxyVSDPath + "\\Pages"; }
        }

        internal static string VisualStyleWorkingPath
        {
            get { return PagesPath + "\\VisualStyles"; }
        }

        /// <summary>
        /// The controls whose styles a control's page also uses, from the "dependantControls"
        /// attribute of its control tree's root.
        /// </summary>
        internal static ArrayList GetDependantChildControls(string controlName)
        {
            return ReadDependants(controlName, "dependantControls");
        }

        /// <summary>
        /// Files, relative to the style folders, that a control's styles use besides its own
        /// folder, from the "dependantFiles" attribute of its control tree's root.
        /// </summary>
        internal static ArrayList GetDependantFiles(string controlName)
        {
            return ReadDependants(controlName, "dependantFiles");
        }

        private static ArrayList ReadDependants(string controlName, string attribute)
        {
            ArrayList list = new ArrayList();
            string path = string.Format("{0}\\{1}.xml", ConfigFilePath, controlName);
            if (!File.Exists(path))
                return list;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            string value = doc.DocumentElement.GetAttribute(attribute);
            foreach (string item in value.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                list.Add(item);
            return list;
        }

        /// <summary>
        /// The control folders of a style folder.
        /// </summary>
        internal static ArrayList LoadExistingControls(string visualStylePath)
        {
            return FolderNames(visualStylePath);
        }

        /// <summary>
        /// The style folders under a folder of visual styles.
        /// </summary>
        internal static ArrayList LoadExistingVisualStyles(string visualStylesPath)
        {
            return FolderNames(visualStylesPath);
        }

        private static ArrayList FolderNames(string path)
        {
            ArrayList names = new ArrayList();
            DirectoryInfo dir = new DirectoryInfo(path);
            if (!dir.Exists)
                return names;
            foreach (DirectoryInfo sub in dir.GetDirectories())
                names.Add(sub.Name);
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }
    }
}
