/*
 * Holds the integer index of a selector as event data.
 */
using System;
using System.Windows.Forms;

namespace ThemeBuilder
{
    class SelectedSelectorChangedEventArgs : EventArgs
    {
        #region Define variables
        /// <summary>
        /// The -1 default is always overwritten by the only constructor, so -1 appears only if a
        /// caller passes it.
        /// </summary>
        private int _selectorIndex = -1;
        #endregion

        #region Define constructor
        public SelectedSelectorChangedEventArgs(int selectorIndex)
        {
            SelectorIndex = selectorIndex;
        }
        #endregion


        #region Define getter and setter
        public int SelectorIndex
        {
            get { return _selectorIndex; }
            set { _selectorIndex = value; }
        }
        #endregion
    }
}
