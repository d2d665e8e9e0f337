/*
 * Bundles the data of a web browser mouse event: the WinForms HtmlDocument, the mshtml
 * IHTMLElement involved, and the WinForms HtmlElementEventArgs of the event.
 */
using System;
using mshtml;
using System.Windows.Forms;

namespace ThemeBuilder
{
    /// <summary>
    /// Provides data for the WebBrowserMouseEventArgs event.
    /// </summary>
    public class WebBrowserMouseEventArgs : EventArgs
    {
        #region Define variables
        private IHTMLElement _element;
        private HtmlDocument _document;
        /// <summary>
        /// Holds the raw HtmlElementEventArgs, so event details such as the mouse button or
        /// position are not copied into this object.
        /// </summary>
        private HtmlElementEventArgs _event;
        #endregion


        #region Define constructor

        public WebBrowserMouseEventArgs(HtmlDocument document, IHTMLElement element,HtmlElementEventArgs ev)
        {
            Document = document;
            Element = element;
            Event = ev;
        }

        /// <summary>
        /// Chains with null for both the document and the event. Readers of Document or Event must
        /// therefore allow for null when only an element was supplied.
        /// </summary>
        public WebBrowserMouseEventArgs(IHTMLElement element)
            : this(null, element, null)
        {
        }

        #endregion

        #region Define getter and setter
        public HtmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public IHTMLElement Element
        {
            get { return _element; }
            set { _element = value; }
        }

        public HtmlElementEventArgs Event
        {
            get { return _event; }
            set { _event = value; }
        }
        #endregion
    }
}
