/*
 * Reports a newly created style library with its ArrayList of visual styles and its path.
 */
using System;
using System.Collections;

namespace ThemeBuilder
{
    class StyleLibraryCreatedEventArgs : EventArgs
    {
        #region Define areas
        /// <summary>
        /// These empty defaults are replaced by the constructor arguments. A null list passed in
        /// therefore leaves VisualStyles null rather than empty.
        /// </summary>
        private ArrayList _visualStyles = new ArrayList();
        private string _currentStyleLibraryPath = string.Empty;
        #endregion
        #region Define constructor

            public StyleLibraryCreatedEventArgs(ArrayList visualStyles, string curStyleLibraryPath)
        {
            VisualStyles = visualStyles;
            CurrentStyleLibraryPath = curStyleLibraryPath;
        }
        #endregion

        #region Define getter and setter
        public ArrayList VisualStyles
        {
            get { return _visualStyles; }
            set { _visualStyles = value; }
        }

        public string CurrentStyleLibraryPath
        {
            get { return _currentStyleLibraryPath; }
            set { _currentStyleLibraryPath = value; }
        }
        #endregion
    }
}
