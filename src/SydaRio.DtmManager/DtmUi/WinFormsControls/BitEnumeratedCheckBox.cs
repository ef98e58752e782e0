/*
 * Binds a CheckBox to one bit-enumerator view model both ways: model changes refresh text, check
 * state, enabled state and tooltip, and the user toggling the box writes BitSet back. The
 * application view should be set before attaching, because the tooltip is shown only through it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The check box of one bit enumerator: Text is its Label, Checked and BitSet follow each other, enabled while
    /// the enumerator is enabled and not read-only; its Tooltip shows through the application view.
    /// </summary>
    public class BitEnumeratedCheckBox : CheckBox
    {
        private ApplicationView _applicationView;
        private BitEnumeratorViewModel _viewModel;

        public void SetApplicationView(ApplicationView applicationView)
        {
            _applicationView = applicationView;
        }

        public void AttachViewModelElement(BitEnumeratorViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            UpdateProperties();
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (_viewModel != null)
            {
                // Runs for user clicks and also when UpdateProperties copies BitSet in, in which
                // case the value written back equals the one just read.
                _viewModel.BitSet = Checked;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change, whatever its name, refreshes all four properties.
            UpdateProperties();
        }

        private void UpdateProperties()
        {
            // Needs an attached model; it is called from attaching and from the model's own
            // handler, both while one is attached.
            Text = _viewModel.Label;
            Checked = _viewModel.BitSet;
            Enabled = _viewModel.Enabled && !_viewModel.ReadOnly;
            // With no application view set, the tooltip is not applied.
            _applicationView?.SetTooltip(this, _viewModel.Tooltip);
        }
    }
}
