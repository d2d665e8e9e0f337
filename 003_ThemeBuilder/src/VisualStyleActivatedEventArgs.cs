/*
 * Reports an activated visual style by three strings: its name, a control name and its path. All
 * three are set by the only constructor.
 */
using System;

namespace ThemeBuilder
{
    public class VisualStyleActivatedEventArgs : EventArgs
    {
        #region Define variables
        private string _visualStyle = string.Empty;
        private string _controlName = string.Empty;
        /// <summary>
        /// The empty defaults are replaced on construction, and a null argument is stored as null.
        /// </summary>
        private string _visualStylePath = string.Empty;
        #endregion

        #region Define constructor
        public VisualStyleActivatedEventArgs(string visualStyle, string controlName, string visualStylePath)
        {
            VisualStyle = visualStyle;
            ControlName = controlName;
            VisualStylePath = visualStylePath;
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

        public string VisualStylePath
        {
            get { return _visualStylePath; }
            set { _visualStylePath = value; }
        }
        #endregion
    }
}
