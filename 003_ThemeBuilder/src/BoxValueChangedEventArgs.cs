/*
 * Pairs a BoxMode and a BoxSide with an integer, so one event reports both the value and the side
 * and mode it belongs to.
 */
using System;

namespace ThemeBuilder
{
    public class BoxValueChangedEventArgs : EventArgs
    {
        #region Define variables
        private int _value;
        /// <summary>
        /// The Margin and Top defaults never survive construction, because the only constructor
        /// assigns both properties.
        /// </summary>
        private BoxMode _boxMode = BoxMode.Margin;
        private BoxSide _boxSide = BoxSide.Top;
        #endregion


        #region Define constructor
        public BoxValueChangedEventArgs(BoxMode boxMode, BoxSide boxSide, int value)
        {
            BoxMode = boxMode;
            BoxSide = boxSide;
            Value = value;
        }
        #endregion


        #region Define getter and setter
        public BoxMode BoxMode
        {
            get { return _boxMode; }
            set { _boxMode = value; }
        }

        public BoxSide BoxSide
        {
            get { return _boxSide; }
            set { _boxSide = value; }
        }

        /// <summary>
        /// Any int is stored as given, including negative values; nothing here checks the range.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set { _value = value;}
        }
        #endregion
    }
}
