/*
 * Names the visual style a removal applies to. It is passed to the only constructor and exposed
 * through a settable ActiveVisualStyle property that starts empty.
 */
using System;

namespace ThemeBuilder
{
    class RemoveVisualStyleEventArgs : EventArgs
    {
        #region Define variables
        private string _activeVisualStyle = string.Empty;
        #endregion

        #region Define constructor
        public RemoveVisualStyleEventArgs(string activeVisualStyle)
        {
            ActiveVisualStyle = activeVisualStyle;
        }
        #endregion

        #region Define getter and setter
        public string ActiveVisualStyle
        {
            get { return _activeVisualStyle; }
            set { _activeVisualStyle = value; }
        }
        #endregion
    }
}
