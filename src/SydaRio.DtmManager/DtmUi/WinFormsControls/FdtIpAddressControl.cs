/*
 * Binds an IP-address view model to an IpAddressControl, applying its Value, read-only state and
 * label layout to the editor, and sending the edited text back through ApplyEditedText when focus
 * leaves the editor.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// An IPv4 address parameter: the edited address goes to the view model when the editor is left.
    /// </summary>
    public class FdtIpAddressControl : FdtParameterControl<IpAddressControlViewModel>
    {
        private readonly IpAddressControl _ipAddressControl = new IpAddressControl();

        public FdtIpAddressControl()
        {
            // Edits are sent on Leave, not on each keystroke, so text typed but not yet left stays
            // only in the editor.
            _ipAddressControl.Leave += (sender, e) => ApplyEditedText(_ipAddressControl.Text);
            Controls.Add(_ipAddressControl);
        }

        protected override void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            bool all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == "Value")
            {
                // A null Value shows as empty text.
                _ipAddressControl.Text = ViewModelElement.Value ?? string.Empty;
            }

            if (all || propertyName == "ReadOnly")
            {
                _ipAddressControl.Enabled = !ViewModelElement.ReadOnly;
            }

            if (all || propertyName == "LabelLines")
            {
                // The editor always takes a fixed 150 by 20 pixels, whatever the view model sets.
                ArrangeParts(_ipAddressControl, 150, 20);
            }
        }
    }
}
