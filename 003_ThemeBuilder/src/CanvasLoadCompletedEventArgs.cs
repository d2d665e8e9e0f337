/*
 * Hands a WinForms HtmlDocument to listeners as event data. It is stored exactly as passed to the
 * only constructor.
 */
using System;
using System.Windows.Forms;

namespace ThemeBuilder
{
    class CanvasLoadCompletedEventArgs : EventArgs
    {
        private HtmlDocument _document;

        public CanvasLoadCompletedEventArgs(HtmlDocument document)
        {
            this.Document = document;
        }

        public HtmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }
    }
}
