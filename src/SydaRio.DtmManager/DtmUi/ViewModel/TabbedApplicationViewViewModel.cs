/*
 * Holds a tabbed view's tabs, keeps ActiveViewId on one of them and reports their highest State as
 * its own.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A view whose tabs are views.
    /// </summary>
    public abstract class TabbedApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private string _activeViewId;
        private ReadOnlyCollection<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>().AsReadOnly();

        public IEnumerable<ApplicationViewBaseViewModel> ApplicationViews => _applicationViews;

        /// <summary>
        /// Id of the selected tab; the first tab until another one is selected.
        /// </summary>
        public string ActiveViewId
        {
            get { return _activeViewId; }
            set { SetProperty(ref _activeViewId, value); }
        }

        /// <summary>
        /// Max follows the enum order, Unchanged &lt; Changed &lt; ChangedAndErrorsDetected; with
        /// no tabs the result is None. For example, tabs in Unchanged and Changed give Changed.
        /// </summary>
        public override ParameterState State =>
            _applicationViews.Select(v => v.State).DefaultIfEmpty(ParameterState.None).Max();

        public void SetApplicationViews(IList<ApplicationViewBaseViewModel> applicationViews)
        {
            _applicationViews = Adopt(applicationViews);
            InvokePropertyChanged(nameof(ApplicationViews));
            // Keeps the selected tab if its id is still present; otherwise falls back to the first
            // tab's id, or to null when the list is empty.
            if (!_applicationViews.Any(v => v.ApplicationViewId == _activeViewId))
            {
                ActiveViewId = _applicationViews.FirstOrDefault()?.ApplicationViewId;
            }

            OnChildStateChanged();
        }
    }
}
