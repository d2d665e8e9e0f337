/*
 * Reports a new style set by its name and the ArrayList of control names it covers.
 */
using System;
using System.Collections;

namespace ThemeBuilder
{
    class StyleSetCreatedEventArgs : EventArgs
    {
        #region Define variables
        private string _styleSetName = string.Empty;
        /// <summary>
        /// Replaced by the constructor argument. Because ArrayList is a reference type, later
        /// changes to the caller's list show through ControlNames.
        /// </summary>
        private ArrayList _controlNames = new ArrayList();
        #endregion

        #region Define constructor
        public StyleSetCreatedEventArgs(string styleSetName, ArrayList controlNames)
        {
            StyleSetName = styleSetName;
            ControlNames = controlNames;
        }
        #endregion

        #region Define getter and setter

        public string StyleSetName
        {
            get { return _styleSetName; }
            set { _styleSetName = value; }
        }

        public ArrayList ControlNames
        {
            get { return _controlNames; }
            set { _controlNames = value; }
        }
        #endregion


    }
}
