using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// One node of the navigation tree, naming the view it shows.
    /// </summary>
    public class NavigationElementViewModel : ViewModelElement
    {
        private string _label;
        private string _applicationViewId;
        private ParameterState _state;
        private ReadOnlyCollection<NavigationElementViewModel> _childItems = new List<NavigationElementViewModel>().AsReadOnly();

        public string Label
        {
            get { return _label; }
            set { SetProperty(ref _label, value); }
        }

        public string ApplicationViewId
        {
            get { return _applicationViewId; }
            set { SetProperty(ref _applicationViewId, value); }
        }

        /// <summary>
        /// State of the node's view, kept by the root when AutoSetNavigationElementStates is set.
        /// </summary>
        public ParameterState State
        {
            get { return _state; }
            set { SetProperty(ref _state, value); }
        }

        /// <summary>
        /// The child nodes; empty for a leaf.
        /// </summary>
        public IEnumerable<NavigationElementViewModel> ChildItems => _childItems;

        public void SetChildItems(IList<NavigationElementViewModel> childItems)
        {
            _childItems = Adopt(childItems);
            InvokePropertyChanged(nameof(ChildItems));
        }

        /// <summary>
        /// Selects this node: the navigation raises NavigationElementActivated (and, with AutoNavigate, shows the view).
        /// </summary>
        public void Activate()
        {
            FindAncestor<NavigationViewModel>()?.OnElementActivated(this);
        }
    }
}
