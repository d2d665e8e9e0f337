namespace ThemeBuilder
{
    using System.Windows.Forms;
    using mshtml;
    using ThemeBuilder.UserControls;

    /// <summary>
    /// A class for intercepting any LEFT-MOUSE clicks on an HTMLElement in a WebBrowser control.
    /// </summary>
    internal class WebBrowserMessageFilter : IMessageFilter
    {
        /// <summary>
        /// Win32 message number for a left button press.
        /// </summary>
        const int WM_LBUTTONDOWN = 0x201;
        private mshtml.IHTMLElement _activeElement;

        /// <summary>
        /// While this prop holds an element, the next left-mouse click fires DocumentClick.
        /// </summary>
        public IHTMLElement ActiveElement
        {
            get { return _activeElement; }
            set { _activeElement = value; }
        }

        /// <summary>
        /// Notifies subscribers that this.ActiveElement contains an HTMLElement that they might like.
        /// </summary>
        internal event WebBrowserMouseEventHandler DocumentClick;

        /// <summary>
        /// Filters a message before it is dispatched.
        /// </summary>
        /// <param name="m">A Windows message.</param>
        /// <returns>True if the message was handled and should not be dispatched.</returns>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // A click with no element armed passes through untouched; only WM_LBUTTONDOWN is
            // caught, so the matching button-up still reaches the page.
            if (ActiveElement != null && m.Msg == WM_LBUTTONDOWN)
            {
                if (DocumentClick != null)
                {
                    DocumentClick(this, new WebBrowserMouseEventArgs(ActiveElement));
                }

                // Clearing before returning makes each armed element fire at most once, even with
                // no subscribers.
                ActiveElement = null;
                // Returning true swallows the button-down, so the page never sees the click that
                // picked the element.
                return true;
            }
            return false;
        }
    }
}
