using System;

namespace ThemeBuilder
{
    /// <summary>
    /// Provides data for the InitializationStatusChanged event.
    /// </summary>
    class InitializationStatusChangedEventArgs : EventArgs
    {
        #region Define areas

        /// <summary>
        /// Only meaningful when _showProgressBar is true; the status-only constructor leaves it at
        /// 0.
        /// </summary>
        private int _percentComplete;
        private bool _showProgressBar;
        private string _status;

        #endregion


        /// <summary>
        /// Initializes a new instance of the InitializationStatusChangedEventArgs class.
        /// </summary>
        /// <param name="status">The status.</param>
        public InitializationStatusChangedEventArgs(string status)
            : this(status, false, 0)
		{
        }

		/// <summary>
		/// Initializes a new instance of the InitializationStatusChangedEventArgs class.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <param name="showProgressBar">if set to <c>true</c> [show progress bar].</param>
		/// <param name="percentComplete">The percent complete.</param>
		public InitializationStatusChangedEventArgs(string status, bool showProgressBar, int percentComplete)
		{
			_status = status;
			_showProgressBar = showProgressBar;
			_percentComplete = percentComplete;
		}



        #region Getter and setter
        /// <summary>
        /// Gets the percent complete.
        /// </summary>
        public int PercentComplete
        {
            get { return _percentComplete; }
        }

        /// <summary>
        /// Gets a value indicating whether the progress bar should be shown.
        /// </summary>
        public bool ShowProgressBar
        {
            get { return _showProgressBar; }
        }

        /// <summary>
        /// Gets the initialization status.
        /// </summary>
        public string Status
        {
            get { return _status; }
        }
        #endregion
    }
}
