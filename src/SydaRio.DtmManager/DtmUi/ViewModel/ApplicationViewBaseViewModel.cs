namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Base of the application views.
    /// </summary>
    public abstract class ApplicationViewBaseViewModel : ViewModelElement
    {
        private string _applicationViewId;
        private string _label;
        private string _helpContextId;

        public string ApplicationViewId
        {
            get { return _applicationViewId; }
            set { SetProperty(ref _applicationViewId, value); }
        }

        public string Label
        {
            get { return _label; }
            set { SetProperty(ref _label, value); }
        }

        public string HelpContextId
        {
            get { return _helpContextId; }
            set { SetProperty(ref _helpContextId, value); }
        }

        /// <summary>
        /// The worst state of the view's parameter controls; None when it has none. Raises "State" on change.
        /// </summary>
        public abstract ParameterState State { get; }

        internal override void OnChildStateChanged()
        {
            InvokePropertyChanged(nameof(State));
            base.OnChildStateChanged();
        }
    }
}
