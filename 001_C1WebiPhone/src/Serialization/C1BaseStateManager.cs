/*
 * Creates its StateBag only when ViewState is first read, so an object whose settings are never
 * set saves null and adds nothing to its owner's view state. The tracking flag is kept apart from
 * the bag, so a bag created after TrackViewState still starts tracking. LoadViewState goes through
 * ViewState and so creates the bag when state arrives.
 */
using System.Web.UI;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Keeps an object's settings in a StateBag that takes part in its owner's view state.
    /// </summary>
    public class C1BaseStateManager : IStateManager
    {
        private StateBag _viewState;
        private bool _isTracking;

        protected StateBag ViewState
        {
            get
            {
                if (_viewState == null)
                {
                    // false makes the bag's keys case-sensitive.
                    _viewState = new StateBag(false);
                    if (_isTracking)
                        ((IStateManager)_viewState).TrackViewState();
                }
                return _viewState;
            }
        }

        public bool IsTrackingViewState
        {
            get { return _isTracking; }
        }

        public void TrackViewState()
        {
            _isTracking = true;
            if (_viewState != null)
                ((IStateManager)_viewState).TrackViewState();
        }

        public object SaveViewState()
        {
            return _viewState == null ? null : ((IStateManager)_viewState).SaveViewState();
        }

        public void LoadViewState(object state)
        {
            if (state != null)
                ((IStateManager)ViewState).LoadViewState(state);
        }
    }
}
