/*
 * Reports an enabled flag together with the ViewMode it applies to. The constructor is internal,
 * so only this assembly can create instances.
 */
using System;

namespace ThemeBuilder
{
    class RuleStyleEnabledStateChangedEventArgs : EventArgs
    {
        internal RuleStyleEnabledStateChangedEventArgs(bool enabled, ViewMode viewMode)
        {
            Enabled = enabled;
            ViewMode = viewMode;
        }

        #region Define variables
        /// <summary>
        /// The true and ViewMode.None defaults never survive, because the only constructor assigns
        /// both properties.
        /// </summary>
        private bool _enabled = true;
        private ViewMode _viewMode = ViewMode.None;
        #endregion

        #region Getter and Setter
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public ViewMode ViewMode
        {
            get { return _viewMode; }
            set { _viewMode = value; }
        }
        #endregion

    }
}
