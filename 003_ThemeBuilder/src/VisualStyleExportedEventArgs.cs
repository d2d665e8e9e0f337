using System;
using System.Collections;
using System.Windows.Forms;

namespace ThemeBuilder
{
    /// <summary>
    /// Provides data for the VisualStyleExported event.
    /// </summary>
    class VisualStyleExportedEventArgs : EventArgs
    {
        #region Define variables
        private bool _fromIncludedVisualStyles;
        private string _visualStyle = string.Empty;
        private string _exportPath = string.Empty;
        private ArrayList _controlNames = new ArrayList();
        #endregion

        #region Define constructor
        /// <summary>
        /// Leaves every field at its default: empty strings, an empty list and false.
        /// </summary>
        public VisualStyleExportedEventArgs()
        {

        }

        /// <summary>
        /// Initializes a new instance of the VisualStyleExportedEventArgs class.
        /// </summary>
        /// <param name="visualStyle">The name of visual style</param>
        /// <param name="controlNames">The controlNames</param>
        /// <param name="exportPath">The export path</param>
        /// <param name="fromIncludedVisualStyles">Whether the exported object is a control or a visual style when the specified visual style is composed from the included visual styles</param>
        public VisualStyleExportedEventArgs(string visualStyle, ArrayList controlNames, string exportPath, bool fromIncludedVisualStyles)
        {
            VisualStyle = visualStyle;
            ControlNames = controlNames;
            ExportPath = exportPath;
            FromIncludedVisualStyles = fromIncludedVisualStyles;
        }

        #endregion

        #region Define getter and setter
        /// <summary>
        /// Gets the visual style which was exported as web page.
        /// </summary>
        public string VisualStyle
        {
            get { return _visualStyle; }
            set { _visualStyle = value; }
        }

        /// <summary>
        /// Gets the control's name.
        /// </summary>
        public ArrayList ControlNames
        {
            get { return _controlNames; }
            set { _controlNames = value; }
        }

        /// <summary>
        /// Gets the export path.
        /// </summary>
        public string ExportPath
        {
            get { return _exportPath; }
            set { _exportPath = value; }
        }

        /// <summary>
        /// Gets whether the exported object is a control or a visual style when the specified visual style is composed from the included visual styles
        /// </summary>
        public bool FromIncludedVisualStyles
        {
            get { return _fromIncludedVisualStyles; }
            set { _fromIncludedVisualStyles = value; }
        }
        #endregion
    }
}
