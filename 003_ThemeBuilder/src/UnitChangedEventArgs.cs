/*
 * Pairs a value with its unit type, both as strings, so a number and its unit travel together.
 * Neither string is parsed or validated here.
 */
using System;

namespace ThemeBuilder
{
    public class UnitChangedEventArgs : EventArgs
    {
        #region Define variables
        private string _value = string.Empty;
        private string _unitType = string.Empty;
        #endregion


        #region Define constructor
        public UnitChangedEventArgs(string value, string unitType)
        {
            Value = value;
            UnitType = unitType;
        }
        #endregion


        #region Define getter and setter
        public string Value
        {
            get { return _value; }
            set { _value = value;}
        }

        public string UnitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }
        #endregion
    }
}
