using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace ThemeBuilder
{
    /// <summary>
    /// The user's settings, kept in the registry under HKEY_CURRENT_USER\Software\ThemeBuilder
    /// through AppOption: where custom styles are stored, the custom styles in the style tree, the
    /// recent styles and the quick access toolbar.
    /// </summary>
    public class FoxyVSDOptions
    {
        private const string RegistryPath = @"Software\ThemeBuilder";
        private const char Separator = '|';

        private AppOption _visualStylePath = new AppOption(null, "VisualStylePath",
            Environment.GetFolderPath(Environment.SpecialFolder.Personal).Replace('/', '\\') + "\\ThemeBuilder\\VisualStyles");
        private AppOption _maxRecentVisualStyles = new AppOption(null, "MaxRecentVisualStyles", 10);
        private AppOption _recentVisualStyles = new AppOption(null, "RecentVisualStyles", new string[0]);
        private AppOption _customVisualStyles = new AppOption(null, "CustomVisualStyles", new string[0]);
        private AppOption _qatItems = new AppOption("Qat", "Items", string.Empty);
        private AppOption _qatBelowRibbon = new AppOption("Qat", "BelowRibbon", false);

        private ArrayList _recentList = new ArrayList();
        private Dictionary<string, ArrayList> _customList = new Dictionary<string, ArrayList>();

        public FoxyVSDOptions()
        {
            foreach (AppOption option in AllOptions)
                option.Reset();
        }

        private AppOption[] AllOptions
        {
            get { return new AppOption[] { _visualStylePath, _maxRecentVisualStyles, _recentVisualStyles, _customVisualStyles, _qatItems, _qatBelowRibbon }; }
        }

        /// <summary>
        /// The folder where new and imported styles are copied.
        /// </summary>
        public string VisualStylePath
        {
            get { return _visualStylePath.ValueResolved.ToString(); }
            set { _visualStylePath.Value = value; }
        }

        /// <summary>
        /// The folder of the included visual styles, beside the program; it is not stored, so it
        /// follows the program wherever it runs from.
        /// </summary>
        public string DefaultVisualStylePath
        {
            get { return FoxyVSDHelper.FoxyVSDPath + "\\VisualStyles"; }
        }

        public int MaxRecentVisualStyles
        {
            get { return Convert.ToInt32(_maxRecentVisualStyles.ValueResolved); }
            set { _maxRecentVisualStyles.Value = value; }
        }

        /// <summary>
        /// Paths "...\style\control" of the styles opened last, newest first.
        /// </summary>
        public ArrayList RecentVisualStyles
        {
            get { return _recentList; }
        }

        /// <summary>
        /// Custom style folders, each with the controls shown of it; null shows all of them.
        /// </summary>
        public Dictionary<string, ArrayList> CustomVisualStyles
        {
            get { return _customList; }
        }

        public string QatItems
        {
            get { return _qatItems.ValueResolved as string; }
            set { _qatItems.Value = value; }
        }

        public bool QatBelowRibbon
        {
            get { return _qatBelowRibbon.GetValueAsBool(); }
            set { _qatBelowRibbon.Value = value; }
        }

        public void Load()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                foreach (AppOption option in AllOptions)
                    option.Load(key);
            }
            _recentList = new ArrayList(ToStrings(_recentVisualStyles.ValueResolved));
            _customList = new Dictionary<string, ArrayList>();
            foreach (string entry in ToStrings(_customVisualStyles.ValueResolved))
            {
                string[] parts = entry.Split(Separator);
                _customList[parts[0]] = parts.Length == 1 ? null : new ArrayList(parts).GetRange(1, parts.Length - 1);
            }
            // New and imported styles are copied into this folder.
            Directory.CreateDirectory(VisualStylePath);
        }

        public void Save()
        {
            _recentVisualStyles.Value = (string[])_recentList.ToArray(typeof(string));
            List<string> entries = new List<string>();
            foreach (KeyValuePair<string, ArrayList> style in _customList)
            {
                string entry = style.Key;
                if (style.Value != null)
                    entry += Separator + string.Join(Separator.ToString(), (string[])style.Value.ToArray(typeof(string)));
                entries.Add(entry);
            }
            _customVisualStyles.Value = entries.ToArray();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                foreach (AppOption option in AllOptions)
                    option.Save(key);
            }
        }

        private static string[] ToStrings(object value)
        {
            if (value is string[])
                return (string[])value;
            string s = value as string;
            return string.IsNullOrEmpty(s) ? new string[0] : new string[] { s };
        }

        /// <summary>
        /// Puts the style first in the recent list, keeping at most MaxRecentVisualStyles.
        /// </summary>
        public void AddRecentVisualStyle(string visualStylePath)
        {
            RemoveRecentVisualStyle(visualStylePath);
            _recentList.Insert(0, visualStylePath);
            while (_recentList.Count > MaxRecentVisualStyles)
                _recentList.RemoveAt(_recentList.Count - 1);
        }

        public void RemoveRecentVisualStyle(string visualStylePath)
        {
            for (int i = _recentList.Count - 1; i >= 0; i--)
            {
                if (string.Equals((string)_recentList[i], visualStylePath, StringComparison.OrdinalIgnoreCase))
                    _recentList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Moves the recent entries of a renamed style folder to its new path.
        /// </summary>
        public void RenameRecentVisualStyle(string oldVisualStylePath, string newVisualStylePath)
        {
            string oldPrefix = oldVisualStylePath + "\\";
            for (int i = 0; i < _recentList.Count; i++)
            {
                string path = (string)_recentList[i];
                if (path.StartsWith(oldPrefix, StringComparison.OrdinalIgnoreCase))
                    _recentList[i] = newVisualStylePath + path.Substring(oldVisualStylePath.Length);
            }
        }

        /// <summary>
        /// Adds a custom style folder, or the given controls to one already listed.
        /// </summary>
        public void AddCustomVisualStyle(string visualStylePath, ArrayList controlNames)
        {
            // Kept with backslashes, as the style tree splits the saved paths on them.
            visualStylePath = visualStylePath.Replace('/', '\\');
            ArrayList controls;
            if (!_customList.TryGetValue(visualStylePath, out controls))
            {
                _customList[visualStylePath] = controlNames == null ? null : new ArrayList(controlNames);
                return;
            }
            if (controls == null || controlNames == null)
                return;
            foreach (string name in controlNames)
            {
                if (!controls.Contains(name))
                    controls.Add(name);
            }
        }

        /// <summary>
        /// Removes a custom style folder, or, given a control folder "...\style\control", that
        /// control from its style.
        /// </summary>
        public void RemoveCustomVisualStyle(string visualStylePath)
        {
            if (_customList.Remove(visualStylePath))
                return;
            int index = visualStylePath.LastIndexOf('\\');
            if (index < 0)
                return;
            ArrayList controls;
            if (_customList.TryGetValue(visualStylePath.Substring(0, index), out controls) && controls != null)
                controls.Remove(visualStylePath.Substring(index + 1));
        }
    }
}
