using System;
using System.Collections;
using System.Windows.Forms;

namespace ThemeBuilder
{
    /// <summary>
    /// Provides data for the VisualStyleCreated event.
    /// </summary>
    class VisualStyleCreatedEventArgs : EventArgs
    {
        #region Define variables
        private CustomStyleAction _action;
        #endregion

        #region Define constructor
        /// <summary>
        /// Path only: no names, and ControlNames is null rather than empty, so handlers must check
        /// for null.
        /// </summary>
        public VisualStyleCreatedEventArgs(string visualStylePath)
            : this(string.Empty, string.Empty, visualStylePath, null, CustomStyleAction.New)
        {

        }

        /// <summary>
        /// Wraps the single control name in a one-item list.
        /// </summary>
        public VisualStyleCreatedEventArgs(string visualStylePath, string controlName)
            : this(string.Empty, string.Empty, visualStylePath, new ArrayList(new string[] { controlName }), CustomStyleAction.New)
        {

        }

        /// <summary>
        /// Defaults the action to New; open and import callers must use the five-argument form.
        /// </summary>
        public VisualStyleCreatedEventArgs(string oriVisualStyle, string visualStyle, string visualStylePath, ArrayList controlNames)
            : this(oriVisualStyle, visualStyle, visualStylePath, controlNames, CustomStyleAction.New)
        {

        }

        /// <summary>
        /// Initializes a new instance of the VisualStyleCreatedEventArgs class.
        /// </summary>
        /// <param name="oriVisualStyle">The oriVisualStyle</param>
        /// <param name="visualStyle">The visual style</param>
        /// <param name="visualStylePath">The visual style path.</param>
        /// <param name="controlNames">The controlNames</param>
        public VisualStyleCreatedEventArgs(string oriVisualStyle, string visualStyle, string visualStylePath, ArrayList controlNames, CustomStyleAction action)
        {
            // All values are stored by reference, so ControlNames may be null.
            OriVisualStyle = oriVisualStyle;
            VisualStyle = visualStyle;
            VisualStylePath = visualStylePath;
            ControlNames = controlNames;
            CustomStyleAction = action;
        }
        #endregion
        #region Define getter and setter
        private string _oriVisualStyle = string.Empty;
        private string _visualStyle = string.Empty;
        private string _visualStylePath = string.Empty;
        private ArrayList _controlNames = new ArrayList();

        /// <summary>
        /// Gets the original visual style.
        /// </summary>
        public string OriVisualStyle
        {
            get { return _oriVisualStyle; }
            set { _oriVisualStyle = value; }
        }

        /// <summary>
        /// Gets the visual style.
        /// </summary>
        public string VisualStyle
        {
            get { return _visualStyle; }
            set { _visualStyle = value; }
        }

        /// <summary>
        /// Gets the visual style path.
        /// </summary>
        /// <value>The visual style path.</value>

        public string VisualStylePath
        {
            get { return _visualStylePath; }
            set { _visualStylePath = value; }
        }

        /// <summary>
        /// Gets the controls belonged to the specified visual style.
        /// </summary>
        public ArrayList ControlNames
        {
            get { return _controlNames; }
            set { _controlNames = value; }
        }

        /// <summary>
        /// Gets the type of custom style action.
        /// </summary>
        public CustomStyleAction CustomStyleAction
        {
            get { return _action; }
            set { _action = value; }
        }
        #endregion
    }
}
