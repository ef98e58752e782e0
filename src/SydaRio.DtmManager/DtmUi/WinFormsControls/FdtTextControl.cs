/*
 * Edits a text parameter in an FdtTextBox. Leaving the box or pressing Enter sends its text
 * through ApplyEditedText, which skips text equal to the current value. UpdateProperty copies
 * value, read-only state, maximum length and size from the view model.
 */
using System;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A text parameter: the typed text goes to the view model when the box is left or Enter is pressed.
    /// </summary>
    public class FdtTextControl : FdtParameterControl<TextControlViewModel>
    {
        public FdtTextControl()
        {
            TextBoxControl.Leave += (sender, e) => ApplyEditedText(TextBoxControl.Text);
            TextBoxControl.KeyPress += HandleTextBoxKeyPress;
            Controls.Add(TextBoxControl);
        }

        protected FdtTextBox TextBoxControl { get; } = new FdtTextBox { AutoSize = false };

        private void HandleTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                ApplyEditedText(TextBoxControl.Text);
                // Marks the carriage return handled so it is not passed on to the box.
                e.Handled = true;
            }
        }

        protected override void UpdateProperty(string propertyName)
        {
            TextControlViewModel viewModel = ViewModelElement;
            OnControlPropertyChanged(viewModel, propertyName);
            // Runs before the sizing block because ArrangeParts sizes the label from the
            // LabelLines set here.
            OnParameterControlPropertyChanged(viewModel, propertyName);
            bool all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == "Value")
            {
                // A null value shows as an empty box.
                TextBoxControl.Text = viewModel.Value ?? string.Empty;
            }

            if (all || propertyName == "ReadOnly")
            {
                TextBoxControl.ReadOnly = viewModel.ReadOnly;
            }

            if (all || propertyName == "StringLength" || propertyName == "ControlWidth" || propertyName == "ControlHeight"
                || propertyName == "AutoSize" || propertyName == "LabelLines")
            {
                // A non-positive StringLength falls back to 32767, the TextBox default.
                TextBoxControl.MaxLength = viewModel.StringLength > 0 ? viewModel.StringLength : 32767;
                int width = viewModel.ControlWidth > 0 ? viewModel.ControlWidth : 150;
                if (viewModel.AutoSize && viewModel.StringLength > 0)
                {
                    // AutoSize only widens: with 7-pixel characters and StringLength 30 the field
                    // grows from 150 to 210 pixels.
                    width = Math.Max(width, (int)(CalculateCharSize().Width * viewModel.StringLength));
                }

                ArrangeParts(TextBoxControl, width, viewModel.ControlHeight > 0 ? viewModel.ControlHeight : 20);
            }
        }
    }
}
