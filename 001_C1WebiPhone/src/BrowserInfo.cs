using System.Web;
using System.Web.UI;

namespace C1.Web.iPhone
{
    #region BrowserInfo
    /// <summary>
    /// Contains information about the browser.
    /// </summary>
    public sealed class BrowserInfo
    {
        private bool _isIE;
        private bool _isFF;
        private bool _isSafari;
        
        private int _majorVersion;
        private string _browser;
        /// <summary>
        /// No HttpContext is taken to mean the control is being rendered by a designer.
        /// </summary>
        internal bool designMode = System.Web.HttpContext.Current == null;
        internal BrowserInfo(Control owner)
        {
            if (!designMode)
            {

                _browser = owner.Page.Request.Browser.Browser;
                _majorVersion = owner.Page.Request.Browser.MajorVersion;
            }
            else
            {
                // The designer always reports itself as IE 6.
                _browser = "IE";
                _majorVersion = 6;
            }
            

            #region InitBrowser
            // Names are compared exactly, so any other browser leaves all three flags false.
            if (_browser == "IE")
            {
                _isIE = true;
                return;
            }
            if (_browser == "Firefox")
            {
                _isFF = true;
                return;
            }
            if (_browser == "AppleMAC-Safari")
            {
                _isSafari = true;
                return;
            }
            #endregion
        }

        /// <summary>
        /// Determines whether the current browser is a version of Internet Explorer.
        /// </summary>
        public bool IsIE
        {
            get { return _isIE; }
        }

        /// <summary>
        /// Determines whether the current browser is a version of Fire Fox.
        /// </summary>
        public bool IsFF
        {
            get { return _isFF; }
        }

        /// <summary>
        /// Determines whether the current browser is a version of Safari.
        /// </summary>
        public bool IsSafari
        {
            get { return _isSafari; }
        }

        /// <summary>
        /// Gets a value that represents the major version number of the browser.
        /// </summary>
        public int MajorVersion
        {
            get { return _majorVersion; }
        }
    }
    #endregion
}
