/*
 * Wraps a CSSProperties object from the CssHelper namespace as event data. The constructor stores
 * its argument as given, null included, and the property can later replace it.
 */
using System;
using ThemeBuilder.CssHelper;

namespace ThemeBuilder
{
    public class RuleSelectedEventArgs : EventArgs
    {
        #region Define variables
        private CSSProperties _cssProperties;
        #endregion

        #region Define constructor

        public RuleSelectedEventArgs(CSSProperties cssProperties)
        {
            CSSProperties = cssProperties;
        }
        #endregion

        #region Define getter and setter

        public CSSProperties CSSProperties
        {
            get { return _cssProperties; }
            set { _cssProperties = value; }
        }
        #endregion
    }
}
