/*
 * Carries the name of the selected control as event data. The name is set by the only constructor
 * and can be read or replaced through ControlName.
 */
using System;
namespace ThemeBuilder
{
    class SelectedControlChangedEventArgs:EventArgs
    {
        #region Define variables
        private string _controlName = string.Empty;
        #endregion

        #region Define constructor
        public SelectedControlChangedEventArgs(string controlName) 
        {
            ControlName = controlName;
        }
        #endregion


        #region Define getter and setter
        public string ControlName
        {
            get { return _controlName; }
            set { _controlName = value; }
        }
        #endregion
    }
}
