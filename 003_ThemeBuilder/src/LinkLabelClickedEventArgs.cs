/*
 * Reports a link label click with a selector string and a count of selectors that share it. Both
 * are set together by the only constructor.
 */
using System;

namespace ThemeBuilder
{
    class LinkLabelClickedEventArgs : EventArgs
    {
        #region Define variables
        /// <summary>
        /// Stored exactly as passed; nothing here requires the count to be positive or to match any
        /// list.
        /// </summary>
        private int _sameSelectorCount;
        private string _realSelector = string.Empty;
        #endregion

        #region Define consturctor
        public LinkLabelClickedEventArgs(string realSelector, int sameSelectorCount)
        {
            RealSelector = realSelector;
            SameSelectorCount = sameSelectorCount;
        }
        #endregion


        #region Define getter and setter
        public string RealSelector
        {
            get { return _realSelector; }
            set { _realSelector = value; }
        }


        public int SameSelectorCount
        {
            get { return _sameSelectorCount; }
            set { _sameSelectorCount = value; }
        }
        #endregion
    }
}
