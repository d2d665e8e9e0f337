/*
 * Carries a URL and a ViewMode, plus two flags: one for read-only and one for content from the
 * included visual styles.
 */
using System;

namespace ThemeBuilder
{
    public class ViewInFoxyVSDEventArgs : EventArgs
    {
        #region Define variables
        private ViewMode _viewMode;
        private bool _readOnly;
        private bool _fromIncludedVisualStyles;
        private string _url = string.Empty;
        #endregion

        #region Define constructor

        /// <summary>
        /// Leaves ReadOnly and FromIncludedVisualStyles false. It behaves like the four-argument
        /// form with both flags false.
        /// </summary>
        public ViewInFoxyVSDEventArgs(string url, ViewMode viewMode)
        {
            Url = url;
            ViewMode = viewMode;
        }

        /// <summary>
        /// Sets every property, so no field keeps its initial default.
        /// </summary>
        public ViewInFoxyVSDEventArgs(string url, ViewMode viewMode, bool readOnly, bool fromIncludedVisualStyles)
        {
            Url = url;
            ViewMode = viewMode;
            ReadOnly = readOnly;
            FromIncludedVisualStyles = fromIncludedVisualStyles;
        }
        #endregion

        #region Define getter and setter
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public ViewMode ViewMode
        {
            get { return _viewMode; }
            set { _viewMode = value; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public bool FromIncludedVisualStyles
        {
            get { return _fromIncludedVisualStyles; }
            set { _fromIncludedVisualStyles = value; }
        }
        #endregion
    }
}
