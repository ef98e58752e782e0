using System;
using System.Runtime.CompilerServices;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Root of the DTM user interface: the five areas, the services and the automatic state handling.
    /// </summary>
    public class DtmUiViewModel : ViewModelElement
    {
        private ApplicationAreaViewModel _applicationArea;
        private NavigationViewModel _navigation;
        private ActionAreaViewModel _actionArea;
        private StatusAreaViewModel _statusArea;
        private IdentificationAreaViewModel _identificationArea;
        private bool _autoSetStatusAreaState;
        private bool _autoSetNavigationElementStates;
        private bool _privateDialogEnabled;

        public DtmUiViewModel()
        {
            HelpProvider = new OnlineHelpProvider(this);
        }

        /// <summary>
        /// Raised before an area is replaced, with the name of the area property.
        /// </summary>
        public event EventHandler<ViewModelElementPropertyChangingEventArgs> PropertyChanging;

        /// <summary>
        /// Raised when a button or image control is clicked.
        /// </summary>
        public event EventHandler<ActionControlClickedEventArgs> ActionControlClicked;

        public ILogService LogService { get; set; }

        public OnlineHelpProvider HelpProvider { get; }

        /// <summary>
        /// When set, activating a navigation element makes its view the current view.
        /// </summary>
        public bool AutoNavigate { get; set; }

        /// <summary>
        /// When set, the status area's ParameterState follows the parameter controls.
        /// </summary>
        public bool AutoSetStatusAreaState
        {
            get { return _autoSetStatusAreaState; }
            set
            {
                _autoSetStatusAreaState = value;
                UpdateStates();
            }
        }

        /// <summary>
        /// When set, each navigation element's State follows the state of its view.
        /// </summary>
        public bool AutoSetNavigationElementStates
        {
            get { return _autoSetNavigationElementStates; }
            set
            {
                _autoSetNavigationElementStates = value;
                UpdateStates();
            }
        }

        public bool PrivateDialogEnabled
        {
            get { return _privateDialogEnabled; }
            set { SetProperty(ref _privateDialogEnabled, value); }
        }

        public ApplicationAreaViewModel ApplicationArea
        {
            get { return _applicationArea; }
            set { ReplaceArea(ref _applicationArea, value); }
        }

        public NavigationViewModel Navigation
        {
            get { return _navigation; }
            set { ReplaceArea(ref _navigation, value); }
        }

        public ActionAreaViewModel ActionArea
        {
            get { return _actionArea; }
            set { ReplaceArea(ref _actionArea, value); }
        }

        public StatusAreaViewModel StatusArea
        {
            get { return _statusArea; }
            set { ReplaceArea(ref _statusArea, value); }
        }

        public IdentificationAreaViewModel IdentificationArea
        {
            get { return _identificationArea; }
            set { ReplaceArea(ref _identificationArea, value); }
        }

        internal override void OnChildStateChanged()
        {
            UpdateStates();
        }

        internal void OnActionControlClicked(int actionId, string tag)
        {
            ActionControlClicked?.Invoke(this, new ActionControlClickedEventArgs(actionId, tag));
        }

        private void ReplaceArea<T>(ref T field, T value, [CallerMemberName] string propertyName = null) where T : ViewModelElement
        {
            if (ReferenceEquals(field, value))
            {
                return;
            }

            PropertyChanging?.Invoke(this, new ViewModelElementPropertyChangingEventArgs(propertyName));
            if (field != null)
            {
                field.Parent = null;
            }

            field = value;
            if (value != null)
            {
                value.Parent = this;
            }

            InvokePropertyChanged(propertyName);
            UpdateStates();
        }

        /// <summary>
        /// Applies the Auto* state rules: the status area gets the worst state of all parameter controls
        /// (Unchanged when none), each navigation element the state of its view.
        /// </summary>
        private void UpdateStates()
        {
            if (_applicationArea == null)
            {
                return;
            }

            if (_autoSetStatusAreaState && _statusArea != null)
            {
                ParameterState state = _applicationArea.State;
                _statusArea.ParameterState = state == ParameterState.None ? ParameterState.Unchanged : state;
            }

            if (_autoSetNavigationElementStates && _navigation != null)
            {
                foreach (NavigationElementViewModel element in _navigation.RootElements)
                {
                    SetNavigationState(element);
                }
            }
        }

        private void SetNavigationState(NavigationElementViewModel element)
        {
            ApplicationViewBaseViewModel view = _applicationArea.FindView(element.ApplicationViewId);
            element.State = view == null ? ParameterState.None : view.State;
            foreach (NavigationElementViewModel child in element.ChildItems)
            {
                SetNavigationState(child);
            }
        }
    }
}
