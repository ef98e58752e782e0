using System;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Raises help requests for the view the user is looking at (Help button, F1).
    /// </summary>
    public class OnlineHelpProvider
    {
        private readonly DtmUiViewModel _root;

        internal OnlineHelpProvider(DtmUiViewModel root)
        {
            _root = root;
        }

        public event EventHandler<OnlineHelpRequestedEventArgs> HelpRequest;

        /// <summary>
        /// Raises HelpRequest with the HelpContextId of the current view (of its active tab for a tabbed
        /// view); nothing happens when that view has no help context.
        /// </summary>
        public void RequestHelp()
        {
            ApplicationViewBaseViewModel view = _root.ApplicationArea?.FindCurrentView();
            while (view is TabbedApplicationViewViewModel tabbed && string.IsNullOrEmpty(view.HelpContextId))
            {
                view = tabbed.ApplicationViews.FirstOrDefault(v => v.ApplicationViewId == tabbed.ActiveViewId);
            }

            if (!string.IsNullOrEmpty(view?.HelpContextId))
            {
                HelpRequest?.Invoke(this, new OnlineHelpRequestedEventArgs(view.HelpContextId));
            }
        }
    }
}
