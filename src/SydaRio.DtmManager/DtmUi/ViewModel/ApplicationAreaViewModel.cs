using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// The application views and which one is shown.
    /// </summary>
    public class ApplicationAreaViewModel : ViewModelElement
    {
        private bool _enableIconTooltip;
        private string _currentViewId;
        private ReadOnlyCollection<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>().AsReadOnly();

        public bool EnableIconTooltip
        {
            get { return _enableIconTooltip; }
            set { SetProperty(ref _enableIconTooltip, value); }
        }

        public IEnumerable<ApplicationViewBaseViewModel> ApplicationViews => _applicationViews;

        /// <summary>
        /// Id of the shown (top-level) view.
        /// </summary>
        public string CurrentViewId
        {
            get { return _currentViewId; }
            set { SetProperty(ref _currentViewId, value); }
        }

        /// <summary>
        /// The worst state of all views (None when there are no parameter controls).
        /// </summary>
        internal ParameterState State => _applicationViews.Select(v => v.State).DefaultIfEmpty(ParameterState.None).Max();

        public void SetApplicationViews(IList<ApplicationViewBaseViewModel> applicationViews)
        {
            _applicationViews = Adopt(applicationViews);
            InvokePropertyChanged(nameof(ApplicationViews));
            OnChildStateChanged();
        }

        /// <summary>
        /// The controls with the given tag in all views, the views inside tabs included.
        /// </summary>
        public ControlViewModel[] FindControlsByTag(string tag)
        {
            return AllViews(_applicationViews).OfType<ApplicationViewViewModel>()
                .SelectMany(v => v.Controls).Where(c => c.Tag == tag).ToArray();
        }

        public ApplicationViewBaseViewModel FindCurrentView()
        {
            return _applicationViews.FirstOrDefault(v => v.ApplicationViewId == _currentViewId);
        }

        /// <summary>
        /// The view with the given id at any depth, or null.
        /// </summary>
        internal ApplicationViewBaseViewModel FindView(string viewId)
        {
            return string.IsNullOrEmpty(viewId) ? null : AllViews(_applicationViews).FirstOrDefault(v => v.ApplicationViewId == viewId);
        }

        private static IEnumerable<ApplicationViewBaseViewModel> AllViews(IEnumerable<ApplicationViewBaseViewModel> views)
        {
            foreach (ApplicationViewBaseViewModel view in views)
            {
                yield return view;
                if (view is TabbedApplicationViewViewModel tabbed)
                {
                    foreach (ApplicationViewBaseViewModel inner in AllViews(tabbed.ApplicationViews))
                    {
                        yield return inner;
                    }
                }
            }
        }
    }
}
