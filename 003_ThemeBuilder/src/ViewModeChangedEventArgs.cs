/*
 * Carries a ViewMode as event data. It is set by the only constructor and can be read or replaced
 * through the ViewMode property.
 */
using System;

namespace ThemeBuilder
{
    public class ViewModeChangedEventArgs : EventArgs
    {
        #region Define variables
        private ViewMode _viewMode;
        #endregion

        #region Define constructor

        public ViewModeChangedEventArgs(ViewMode viewMode)
        {
            ViewMode = viewMode;
        }
        #endregion

        #region Define getter and setter
        public ViewMode ViewMode
        {
            get { return _viewMode; }
            set { _viewMode = value; }
        }
        #endregion
    }
}
