/*
 * Names a visual style and a control, plus a flag for whether the style comes from the included
 * visual styles. All three are set by the only constructor.
 */
using System;
using System.Windows.Forms;

namespace ThemeBuilder
{
    public class ViewInBrowserEventArgs : EventArgs
    {
        #region Define variables

        /// <summary>
        /// Has no initializer, but the constructor always assigns it, so the flag's value is
        /// whatever the caller passed.
        /// </summary>
        private bool _fromIncludedVisualStyles;
        private string _visualStyle = string.Empty;
        private string _controlName = string.Empty;

        #endregion

        #region Define constructor
        /// <summary>
        /// The flag comes last, after the two strings. Swapping visualStyle and controlName still
        /// compiles, because both are strings.
        /// </summary>
        public ViewInBrowserEventArgs(string visualStyle, string controlName,bool fromIncludedVisualStyles)
        {
            VisualStyle = visualStyle;
            ControlName = controlName;
            FromIncludedVisualStyles = fromIncludedVisualStyles;
        }
        #endregion

        #region Define getter and setter
        public string VisualStyle
        {
            get { return _visualStyle; }
            set { _visualStyle = value; }
        }

        public string ControlName
        {
            get { return _controlName; }
            set { _controlName = value; }
        }

        public bool FromIncludedVisualStyles
        {
            get { return _fromIncludedVisualStyles; }
            set { _fromIncludedVisualStyles = value; }
        }
        #endregion
    }
}
