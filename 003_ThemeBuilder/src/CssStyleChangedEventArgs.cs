/*
 * Wraps a single CSS style string as event data. The only constructor sets it through Style, which
 * accepts null and later replacement.
 */
using System;
using System.Windows.Forms;

namespace ThemeBuilder
{
    class CssStyleChangedEventArgs : EventArgs
    {
        #region Define variables
        private string _style = string.Empty;
        #endregion

        #region Define constructor
        public CssStyleChangedEventArgs(string style)
        {
            Style = style;
        }
        #endregion

        #region Define geters and setters
        public string Style
        {
            get { return _style; }
            set { _style = value; }
        }
        #endregion
    }
}
