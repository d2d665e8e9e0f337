/*
 * Reports a start page action as either a CustomStyleAction or the name of a recent visual style.
 */
using System;

namespace ThemeBuilder
{
    class StartPageActionEventArgs : EventArgs
    {
        #region Define variables
        private CustomStyleAction _styleAction = CustomStyleAction.None;
        private string _recentVisualStyle = string.Empty;
        #endregion

        #region Define constructor

        /// <summary>
        /// Chains to the two-argument constructor with an empty recent style. A reader can tell
        /// this case by RecentVisualStyle being empty.
        /// </summary>
        public StartPageActionEventArgs(CustomStyleAction styleAction) : this(styleAction, string.Empty)
        {
        }

        /// <summary>
        /// Chains with CustomStyleAction.None. A reader can tell this case by StyleAction being
        /// None and RecentVisualStyle not empty.
        /// </summary>
        public StartPageActionEventArgs(string recentVisualStyle)
            : this(CustomStyleAction.None, recentVisualStyle)
        {
        }

        public StartPageActionEventArgs(CustomStyleAction styleAction, string recentVisualStyle)
        {
            StyleAction = styleAction;
            RecentVisualStyle = recentVisualStyle;
        }

        #endregion

        #region Define getter and setter
        public CustomStyleAction StyleAction
        {
            get { return _styleAction; }
            set { _styleAction = value; }
        }

        public string RecentVisualStyle
        {
            get { return _recentVisualStyle; }
            set { _recentVisualStyle = value; }
        }
        #endregion
    }
}
