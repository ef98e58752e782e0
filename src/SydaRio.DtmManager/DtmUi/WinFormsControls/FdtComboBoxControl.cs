/*
 * Binds a combo-box view model to a drop-down list of its choices' captions, selecting the choice
 * whose tag matches Value. When the user picks an entry, its tag goes back through
 * ApplyValueFromString. A flag stops the model from receiving values while the list is being
 * refilled from the model.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A parameter chosen from a drop-down list of its choices' captions; choosing one sets the value to its tag.
    /// </summary>
    public class FdtComboBoxControl : FdtParameterControl<ComboBoxControlViewModel>
    {
        private readonly ComboBox _comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Set while model state is copied into the list, so SelectedIndexChanged raised by those
        /// changes sends nothing back.
        /// </summary>
        private bool _updating;

        public FdtComboBoxControl()
        {
            _comboBox.SelectedIndexChanged += HandleSelectedIndexChanged;
            Controls.Add(_comboBox);
        }

        private void HandleSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = _comboBox.SelectedIndex;
            // Index -1, as after the items are cleared or no tag matches, sends nothing.
            if (!_updating && ViewModelElement != null && index >= 0)
            {
                ViewModelElement.ApplyValueFromString(ViewModelElement.Choices[index].Tag);
            }
        }

        protected override void UpdateProperty(string propertyName)
        {
            ComboBoxControlViewModel viewModel = ViewModelElement;
            OnControlPropertyChanged(viewModel, propertyName);
            OnParameterControlPropertyChanged(viewModel, propertyName);
            bool all = string.IsNullOrEmpty(propertyName);
            _updating = true;
            if (all || propertyName == "Choices")
            {
                _comboBox.Items.Clear();
                // Null captions show as empty entries; list positions match Choices positions,
                // which HandleSelectedIndexChanged relies on.
                _comboBox.Items.AddRange(viewModel.Choices.Select(c => (object)(c.Caption ?? string.Empty)).ToArray());
            }

            if (all || propertyName == "Choices" || propertyName == "Value")
            {
                // FindIndex gives -1 when no choice's tag matches Value, which clears the
                // selection.
                _comboBox.SelectedIndex = viewModel.Choices.ToList().FindIndex(c => c.Tag == viewModel.Value);
            }

            _updating = false;
            if (all || propertyName == "ReadOnly")
            {
                _comboBox.Enabled = !viewModel.ReadOnly;
            }

            if (all || propertyName == "ControlWidth" || propertyName == "LabelLines")
            {
                // A ControlWidth of 0 or less falls back to 150; the height is the combo box's
                // own.
                ArrangeParts(_comboBox, viewModel.ControlWidth > 0 ? viewModel.ControlWidth : 150, _comboBox.Height);
            }
        }
    }
}
