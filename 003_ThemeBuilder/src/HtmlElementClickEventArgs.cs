/*
 * Carries the mshtml IHTMLElement involved in a click. It is set by the only constructor and
 * exposed through one settable property.
 */
using System;
using mshtml;

namespace ThemeBuilder
{
    public class HtmlElementClickEventArgs : EventArgs
    {
        #region Define variables
        private IHTMLElement _element;
        #endregion

        #region Define constructor
        public HtmlElementClickEventArgs(IHTMLElement element)
        {
            Element = element;
        }
        #endregion

        #region Define getter and setter

        public IHTMLElement Element
        {
            get { return _element; }
            set { _element = value; }
        }
        #endregion
    }
}
