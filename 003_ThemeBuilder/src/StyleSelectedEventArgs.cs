/*
 * Identifies a selected style by three strings: a control name, a selector and a user interface.
 * All three are set together by the only constructor.
 */
using System;

namespace ThemeBuilder
{
    class StyleSelectedEventArgs : EventArgs
    {
        #region Define variables

        /// <summary>
        /// The empty-string defaults are always replaced by the constructor arguments, which may be
        /// null.
        /// </summary>
        private string _controlName = string.Empty;
        private string _selector = string.Empty;
        private string _userInterface = string.Empty;

        #endregion

        #region Define constructor
        public StyleSelectedEventArgs(string controlName, string selector, string userInterface)
        {
            ControlName = controlName;
            Selector = selector;
            UserInterface = userInterface;
        }

        #endregion

        #region Define several getters and setters
        public string ControlName
        {
            get { return _controlName; }
            set { _controlName = value; }
        }

        public string Selector
        {
            get { return _selector; }
            set { _selector = value; }
        }

        public string UserInterface
        {
            get { return _userInterface; }
            set { _userInterface = value; }
        }
        #endregion


    }
}
