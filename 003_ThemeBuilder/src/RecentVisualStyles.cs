using System;
using System.Collections;
using System.IO;
using C1.Win.C1Ribbon;
using ThemeBuilder.Properties;

namespace ThemeBuilder
{
    /// <summary>
    /// The recent visual styles listed in the application menu. The list is the options' own list
    /// of paths "...\style\control", newest first; clicking an entry loads that style.
    /// </summary>
    internal class RecentVisualStyles
    {
        internal delegate void LoadVisualStyleDelegate(string visualStyle);

        private RibbonItemCollection _items;
        private ArrayList _recentVisualStyles;
        private LoadVisualStyleDelegate _loadVisualStyle;

        internal RecentVisualStyles(RibbonItemCollection items, ArrayList recentVisualStyles, LoadVisualStyleDelegate loadVisualStyle)
        {
            _items = items;
            _recentVisualStyles = recentVisualStyles;
            _loadVisualStyle = loadVisualStyle;
            this.Refresh();
        }

        /// <summary>
        /// Puts the style first, keeping at most max entries.
        /// </summary>
        internal void Update(string visualStylePath, int max)
        {
            this.RemoveEntry(visualStylePath);
            _recentVisualStyles.Insert(0, visualStylePath);
            while (_recentVisualStyles.Count > max)
                _recentVisualStyles.RemoveAt(_recentVisualStyles.Count - 1);
            this.Refresh();
        }

        internal void Remove(string visualStylePath)
        {
            this.RemoveEntry(visualStylePath);
            this.Refresh();
        }

        /// <summary>
        /// Moves the entries of a renamed style folder to its new path.
        /// </summary>
        internal void Rename(string oldVisualStylePath, string newVisualStylePath, int max)
        {
            string oldPrefix = oldVisualStylePath + "\\";
            for (int i = 0; i < _recentVisualStyles.Count; i++)
            {
                string path = (string)_recentVisualStyles[i];
                if (path.StartsWith(oldPrefix, StringComparison.OrdinalIgnoreCase))
                    _recentVisualStyles[i] = newVisualStylePath + path.Substring(oldVisualStylePath.Length);
            }
            while (_recentVisualStyles.Count > max)
                _recentVisualStyles.RemoveAt(_recentVisualStyles.Count - 1);
            this.Refresh();
        }

        private void RemoveEntry(string visualStylePath)
        {
            for (int i = _recentVisualStyles.Count - 1; i >= 0; i--)
            {
                if (string.Equals((string)_recentVisualStyles[i], visualStylePath, StringComparison.OrdinalIgnoreCase))
                    _recentVisualStyles.RemoveAt(i);
            }
        }

        /// <summary>
        /// Lists the entries under their header as "1 style\control", with the full path as tip.
        /// </summary>
        private void Refresh()
        {
            _items.Clear();
            _items.Add(new RibbonLabel(Resources.RecentVisualStyle));
            for (int i = 0; i < _recentVisualStyles.Count; i++)
            {
                string path = (string)_recentVisualStyles[i];
                DirectoryInfo control = new DirectoryInfo(path);
                RibbonButton button = new RibbonButton(string.Format("{0} {1}\\{2}", i + 1, control.Parent.Name, control.Name));
                button.ToolTip = path;
                button.Click += delegate { _loadVisualStyle(path); };
                _items.Add(button);
            }
        }
    }
}
