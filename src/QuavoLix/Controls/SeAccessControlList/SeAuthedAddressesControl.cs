using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using QuavoLix.Controls.SeDeviceList;
using QuavoLix.DtmIntegration.Mapping;

namespace QuavoLix.Controls.SeAccessControlList
{
    /// <seealso cref="FdtControl" />
    /// <seealso cref="IDtmUiArea{SeAuthedAddressListViewModel}" />
    public partial class SeAuthedAddressesControl : FdtControl, IDtmUiArea<SeAuthedAddressListViewModel>
    {


        private SeAuthedAddressListViewModel _viewModel;

        /// <summary>
        /// Gets the viewmodel element.
        /// </summary>
        public SeAuthedAddressListViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeAuthedAddressesControl" /> class.
        /// </summary>
        public SeAuthedAddressesControl()
        {
            // The shared NlsProvider instance is also passed to the inner control so both look up
            // texts from the same source.
            InitializeComponent(NlsProvider.GetInstance());
            authedAddressesControl.NlsProvider = NlsProvider.GetInstance();
            authedAddressesControl.DataChangedEvent += HandleAuthedAddressesControlDataChanged;
            parameterStateIcon.TooltipChanged += ParameterStateIconTooltipChanged;
        }

        /// <summary>
        /// Releases the viewmodel element.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            // Calling release twice or before any attach does nothing.
            if (_viewModel == null)
            {
                return;
            }

            parameterStateIcon.ReleaseViewModelElement();
            _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            _viewModel = null;

        }

        /// <summary>
        /// Attaches the viewmodel element.
        /// </summary>
        /// <param name="viewModelElement">The viewmodel element.</param>
        public void AttachViewModelElement(SeAuthedAddressListViewModel viewModelElement)
        {
            // Releasing first unhooks the previous view model so a stale one can no longer drive
            // this control.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            // Passing null throws here, after the previous view model has already been released.
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            parameterStateIcon.AttachViewModelElement(viewModelElement);
            // A null property name makes the update refresh every property from the new view
            // model.
            UpdateProperty(null);
        }


        /// <summary>
        /// Handles the TooltipChanged event of the parameterStateIcon control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TooltipChangedEventArgs" /> instance containing the event data.</param>
        private void ParameterStateIconTooltipChanged(object sender, TooltipChangedEventArgs e)
        {
            SetTooltip(e.TargetControl, e.Caption);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the ViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }


        /// <summary>
        /// Updates the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnSeAuthedAddressListPropertyChanged(propertyName);
        }




        /// <summary>
        /// Called when property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnSeAuthedAddressListPropertyChanged(string propertyName)
        {
            var updateAll = string.IsNullOrEmpty(propertyName);

            // Data source, read-only state and visibility are refreshed together only for a full
            // update or a DataSource change; a change to Enabled alone does not hide or show the
            // list.
            if (updateAll || propertyName == "DataSource")
            {
                authedAddressesControl.UpdateBindingData(_viewModel.DataSource);
                authedAddressesControl.ReadOnly = !_viewModel.Enabled;
                // A read-only list is hidden entirely instead of shown disabled.
                authedAddressesControl.Visible = !authedAddressesControl.ReadOnly;
            }

        }

        /// <summary>
        /// Edits in the inner list are stored on the view model before the event is raised, so
        /// handlers read the latest change; an edit with no view model attached throws.
        /// </summary>
        private void HandleAuthedAddressesControlDataChanged(object sender, AuthedAddressDataChangedEventArgs eventArgs)
        {
            _viewModel.AuthedAddressDataChangedEventArg = eventArgs;
            _viewModel.RaiseDataChangedEvent();
        }
    }
}
