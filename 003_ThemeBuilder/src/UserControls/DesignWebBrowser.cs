/*
 * Hosts a WinForms WebBrowser as a design canvas and turns its page events into the control's own
 * events. When a document finishes loading, or when a refresh started by Refresh reaches the
 * Complete ready state, HandleDocumentCompleted attaches mouse and script-error handlers to the
 * document and starts a timer. The next tick raises CanvasLoadCompleted once and stops the timer.
 * Mouse moves are re-raised with the element under the pointer, and ShowInspectorBounds passes an
 * element to page script for outlining.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using mshtml;

using ThemeBuilder.Utilities;


namespace ThemeBuilder.UserControls
{
    public partial class DesignWebBrowser : UserControl
    {
        /// <summary>
        /// Forms timer that delays CanvasLoadCompleted by one 100 ms tick after load handling; it
        /// is stopped after each tick, so each load gives one event.
        /// </summary>
        Timer timer = new Timer();
        /// <summary>
        /// Set by Refresh so that ProgressChanged reruns the load handling; it is cleared there or
        /// after CanvasLoadCompleted is raised.
        /// </summary>
        bool _hasRefreshed;
        bool _isLoadCompleted;
        #region constructor

        public DesignWebBrowser()
            : this(string.Empty, string.Empty, null)
        { }

        public DesignWebBrowser(string visualStyle, string previewControlName, Uri url)
        {
            InitializeComponent();

            // A null url leaves the browser without a page until Url is set.
            if (url != null)
            {
                this.webBrowser.Url = url;
            }

            this.webBrowser.ProgressChanged += new WebBrowserProgressChangedEventHandler(webBrowser_ProgressChanged);
            this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.ScriptErrorsSuppressed = false;
            // Interval in milliseconds: CanvasLoadCompleted fires about 100 ms after load handling
            // starts the timer.
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
        }

        #endregion

        #region internal property

        internal Uri Url
        {
            get { return this.webBrowser.Url; }
            set { this.webBrowser.Url = value; }
        }

        internal HtmlDocument Document
        {
            get { return this.webBrowser.Document; }
        }

        /// <summary>
        /// The page element under the mouse pointer, or null.
        /// </summary>
        internal IHTMLElement ActiveElement
        {
            get
            {
                if (this.Document == null)
                {
                    return null;
                }

                // MousePosition is in screen coordinates, so it is converted to the browser's
                // client coordinates before the hit test; the wrapper's DomElement is then cast to
                // the mshtml interface, giving null if it is not one.
                HtmlElement element = this.Document.GetElementFromPoint(this.webBrowser.PointToClient(Control.MousePosition));
                return element == null ? null : element.DomElement as IHTMLElement;
            }
        }

        #endregion

        #region private event handler
        internal event CanvasLoadCompletedEventHandler CanvasLoadCompleted;
        internal event WebBrowserMouseEventHandler WebBrowserMouseMove;
        internal event HtmlElementEventHandler WebBrowserMouseLeave;
        /// <summary>
        /// Handles the DocumentCompleted event of the webBrowser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.WebBrowserDocumentCompletedEventArgs"/> instance containing the event data.</param>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            HandleDocumentCompleted();
        }

        /// <summary>
        /// A loaded page gets the mouse and error handlers, and CanvasLoadCompleted is raised on
        /// the timer's next tick.
        /// </summary>
        private void HandleDocumentCompleted()
        {
            if (this.Document != null)
            {
                // Handlers are attached to the document and window of the page just loaded, so
                // they follow each load instead of being set once in the constructor.
                this.Document.MouseMove += new HtmlElementEventHandler(Document_MouseMove);
                this.Document.MouseLeave += new HtmlElementEventHandler(document_MouseLeave);
                this.Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
            }

            _isLoadCompleted = true;
            timer.Start();
        }

        private void webBrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // Only acts after Refresh: once the refreshed page reports Complete, the same load
            // handling runs, and the flag is cleared so later progress events do nothing.
            if (_hasRefreshed && webBrowser.ReadyState == WebBrowserReadyState.Complete)
            {
                HandleDocumentCompleted();
                _hasRefreshed = false;
            }
        }

        private void Document_MouseMove(object sender, HtmlElementEventArgs e)
        {
            this.OnWebBrowserMouseMove(e);
        }

        private void document_MouseLeave(object sender, HtmlElementEventArgs e)
        {
            this.OnWebBrowserMouseLeave(e);
        }

        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Marking the error handled stops the browser's own handling of the page's script
            // errors.
            e.Handled = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The event is raised before the timer stops; a handler that throws leaves the timer
            // running and it ticks again.
            this.OnCavasLoadCompleted();
            timer.Stop();
        }

        #endregion

        #region event raises

        private void OnCavasLoadCompleted()
        {
            if (this.CanvasLoadCompleted != null)
            {
                CanvasLoadCompletedEventArgs e = new CanvasLoadCompletedEventArgs(this.Document);
                CanvasLoadCompleted(this, e);

                // Clears a pending refresh only when a subscriber exists.
                if (_hasRefreshed)
                {
                    _hasRefreshed = false;
                }
            }
        }

        private void OnWebBrowserMouseMove(HtmlElementEventArgs e)
        {
            if (this.WebBrowserMouseMove != null)
            {
                // ActiveElement is read at raise time from the current pointer position, not taken
                // from the event arguments.
                WebBrowserMouseMove(this, new WebBrowserMouseEventArgs(this.Document, this.ActiveElement, e));
            }
        }

        private void OnWebBrowserMouseLeave(HtmlElementEventArgs e)
        {
            if (this.WebBrowserMouseLeave != null)
            {
                WebBrowserMouseLeave(this, e);
            }
        }

        #endregion

        #region internal methods

        internal HtmlElement GetElementById(string elementID)
        {
            // Reads webBrowser.Document without the null check used elsewhere, so a document must
            // already be loaded.
            return webBrowser.Document.GetElementById(elementID);
        }

        internal void ShowInspectorBounds(mshtml.IHTMLElement element)
        {
            HtmlDocument document = Document;

            // Returns without a script call when the page has no body or no root element, whose
            // client size is needed below.
            if (document == null || document.Body == null || document.Body.Parent == null)
            {
                return;
            }

            // Elements whose id is one of the four inspector ids get no script call.
            if (element.id != "inspectorTop"
                && element.id != "inspectorRight"
                && element.id != "inspectorBottom"
                && element.id != "inspectorLeft")
            {
                Rectangle clientRectangle = Document.Body.Parent.ClientRectangle;
                // The page's setInspectorRectBounds function receives the COM element and the root
                // element's client width and height.
                document.InvokeScript("setInspectorRectBounds", new object[] { element 
                                                                                , clientRectangle.Width
                                                                                , clientRectangle.Height
                                                                                });
            }
        }

        internal void ZoomWebBrowser(int value)
        {
            Common.Zoom(this.webBrowser, value);
        }

        /// <summary>
        /// Hides Control.Refresh: it reloads the page completely and marks the refresh, so the
        /// ProgressChanged path repeats the load handling and CanvasLoadCompleted.
        /// </summary>
        internal new void Refresh()
        {
            _hasRefreshed = true;
            _isLoadCompleted = false;
            webBrowser.Refresh(WebBrowserRefreshOption.Completely);
        }
        #endregion

    }
}
