/*
 * Renders a choice parameter as a column of radio buttons inside one panel, each button tagged
 * with its ChoiceViewModel. UpdateProperty rebuilds the buttons when Choices changes, then syncs
 * checked and enabled state from the view model under the _updating flag, and lays the panel out
 * through ArrangeParts. A user click travels back through HandleOptionCheckedChanged to
 * ApplyValueFromString.
 */
using System;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A parameter chosen from option buttons, one per choice; choosing one sets the value to its tag.
    /// </summary>
    public class FdtOptionControl : FdtParameterControl<OptionControlViewModel>
    {
        private const int OptionHeight = 20;
        private readonly Panel _options = new Panel();
        /// <summary>
        /// True while UpdateProperty sets Checked, so those programmatic changes are not written
        /// back to the view model.
        /// </summary>
        private bool _updating;

        public FdtOptionControl()
        {
            Controls.Add(_options);
        }

        private void HandleOptionCheckedChanged(object sender, EventArgs e)
        {
            RadioButton option = (RadioButton)sender;
            // Checking one button unchecks its sibling, and both raise CheckedChanged; only the
            // newly checked one applies its tag.
            if (!_updating && option.Checked && ViewModelElement != null)
            {
                ViewModelElement.ApplyValueFromString(((ChoiceViewModel)option.Tag).Tag);
            }
        }

        protected override void UpdateProperty(string propertyName)
        {
            OptionControlViewModel viewModel = ViewModelElement;
            OnControlPropertyChanged(viewModel, propertyName);
            OnParameterControlPropertyChanged(viewModel, propertyName);
            bool all = string.IsNullOrEmpty(propertyName);
            _updating = true;
            if (all || propertyName == "Choices")
            {
                Utility.DisposeChildControls(_options);
                foreach (ChoiceViewModel choice in viewModel.Choices)
                {
                    // Top uses the count before this button is added, so buttons stack 20 pixels
                    // apart: 0, 20, 40.
                    RadioButton option = new RadioButton { Text = choice.Caption, Tag = choice, Top = _options.Controls.Count * OptionHeight, Height = OptionHeight };
                    option.CheckedChanged += HandleOptionCheckedChanged;
                    _options.Controls.Add(option);
                }
            }

            foreach (RadioButton option in _options.Controls)
            {
                // A value matching no tag leaves every button unchecked.
                option.Checked = ((ChoiceViewModel)option.Tag).Tag == viewModel.Value;
                option.Enabled = !viewModel.ReadOnly;
            }

            _updating = false;
            int width = viewModel.ControlWidth > 0 ? viewModel.ControlWidth : 150;
            // Three choices give a 60-pixel field; with no choices the field still keeps one
            // 20-pixel row.
            ArrangeParts(_options, width, Math.Max(1, _options.Controls.Count) * OptionHeight);
            foreach (RadioButton option in _options.Controls)
            {
                option.Width = width;
            }
        }
    }
}
