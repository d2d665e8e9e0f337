/*
 * Reports a change from an old to a new visual style name. It is tagged with a VisualStyleAction
 * and may carry an ArrayList of control names. Each shorter constructor chains down to the
 * four-argument one, so every instance has all four properties assigned.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ThemeBuilder
{
    internal class VisualStyleChangedEventArgs : EventArgs
    {
        #region Define variables
        private VisualStyleAction _action;
        #endregion

        #region Define getter and setter
        /// <summary>
        /// Left null by both shorter constructors. Readers get a list only when the four-argument
        /// form receives one.
        /// </summary>
        private ArrayList _controlNames = null;

        public ArrayList ControlNames
        {
            get { return _controlNames; }
            set { _controlNames = value; }
        }
        #endregion


        /// <summary>
        /// Single-name form: the old name is empty, the action is Rename and the control list is
        /// null. Example: passing "Blue" yields OldVisualStyle "", NewVisualStyle "Blue", Action
        /// Rename and ControlNames null.
        /// </summary>
        internal VisualStyleChangedEventArgs(string newVisualStyle)
            : this(string.Empty, newVisualStyle, VisualStyleAction.Rename)
        {

        }

        /// <summary>
        /// Passes a null control list, so ControlNames is null for this form.
        /// </summary>
        internal VisualStyleChangedEventArgs(string oldVisualStyle, string newVisualStyle, VisualStyleAction action)
            : this(oldVisualStyle, newVisualStyle, action, null)
        {
        }


        #region Define variables
        private string _oldVisualStyle = string.Empty;
        private string _newVisualStyle = string.Empty;
        #endregion

        #region Define constructor
        internal VisualStyleChangedEventArgs(string oldVisualStyle, string newVisualStyle, VisualStyleAction action, ArrayList controlNames)
        {
            OldVisualStyle = oldVisualStyle;
            NewVisualStyle = newVisualStyle;
            Action = action;
            ControlNames = controlNames;
        }
        #endregion

        #region Define getter and setter
        public string OldVisualStyle
        {
            get { return _oldVisualStyle; }
            set { _oldVisualStyle = value; }
        }

        public string NewVisualStyle
        {
            get { return _newVisualStyle; }
            set { _newVisualStyle = value; }
        }

        public VisualStyleAction Action
        {
            get { return _action; }
            set { _action = value; }
        }
        #endregion
    }
}
