namespace QuavoLix.Controls.SeComboBox
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows.Forms;

    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    using System.Runtime;

    [GeneratedCode("Visual Studio", "9.0.0.0")]
    public class SeEditableComboBoxControl : FdtParameterControl, IDtmUiArea<SeEditableComboBoxControlViewModel>
    {
        private readonly int _defaultMaxLength = 32767;

        private ReadOnlyCollection<ChoiceViewModel> _choices;
        private int _maxLength;
        private int _controlWidth;
        private bool _indexChanged;

        private IContainer _components;
        private ComboBox _comboBox;

        public SeEditableComboBoxControl()
        {
            this.InitializeComponent();
            this._comboBox.SelectedIndexChanged += this.HandleComboBoxSelectedIndexChanged;
            this._comboBox.SelectedValueChanged += this.ComboBoxOnSelectedValueChanged;
            this._comboBox.KeyPress += this.ComboBoxOnKeyPress;
            this._comboBox.Leave += this.ComboBoxOnLeave;

            this.MaxLength = this._defaultMaxLength;
        }

        protected virtual void HandleKeyPress(KeyPressEventArgs e)
        {
            // Do nothing by default
            e.Handled = false;
        }

        private void ComboBoxOnLeave(object sender, System.EventArgs eventArgs)
        {
            this.DispatchValueForEdit();
        }

        private void ComboBoxOnKeyPress(object sender, KeyPressEventArgs e)
        {
            this.HandleKeyPress(e);

            if (!e.Handled && (e.KeyChar == '\r'))
            {
                this.DispatchValueForEdit();
                e.Handled = true;
            }
        }

        private void DispatchValueForEdit()
        {
            var selValue = GetValue();
            if (this._indexChanged && !string.IsNullOrEmpty(selValue))
            {
                this._indexChanged = false;
                return;
            }

            if ((this.ViewModelElement.Choices == null) || (this.ViewModelElement.Choices.Count == 0))
            {
                return;
            }

            //get the last element of choices
            var choicesCount = this.ViewModelElement.Choices.Count;

            //need to compare the old value
            if (!this.ViewModelElement.Choices[choicesCount - 1].Caption.Equals(this._comboBox.Text) &&
                this.ViewModelElement.Value != selValue)
            {
                //set the caption to the combobox's text
                this.ViewModelElement.Choices[choicesCount - 1].Caption = this._comboBox.Text;

                // tag \,\ caption
                var originalEditValue = string.Concat(choicesCount - 1, ",", this._comboBox.Text);
                this.ViewModelElement.ApplyValueFromString(originalEditValue);
            }
        }

        private void ComboBoxOnSelectedValueChanged(object sender, System.EventArgs eventArgs)
        {
            // this event concludes that the combo's value has been changed
            this._indexChanged = true;
        }

        public int MaxLength
        {
            get
            {
                return this._maxLength;
            }

            set
            {
                if (this._maxLength != value)
                {
                    this._maxLength = value;
                    this._comboBox.MaxLength = this._maxLength > 0 ? this._maxLength : this._defaultMaxLength;
                }
            }
        }

        public SeEditableComboBoxControlViewModel ViewModelElement
        {
            get;
            private set;
        }

        public int LabelWidth
        {
            get;
            set;
        }

        public int UnitWidth
        {
            get;
            set;
        }

        public void AttachViewModelElement(SeEditableComboBoxControlViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            this.ReleaseViewModelElement();

            this.ViewModelElement = viewModelElement;
            this.UpdateProperty(null);
            this.ViewModelElement.PropertyChanged += this.HandleViewModelElementPropertyChanged;

            this.StateIconControl.AttachViewModelElement(viewModelElement);

            this._controlWidth = this.ViewModelElement.ControlWidth;
            this.LabelWidth = this.ViewModelElement.LabelWidth;
            this.UnitWidth = this.ViewModelElement.UnitWidth;

            this.ResizeControls();
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                this.StateIconControl.ReleaseViewModelElement();
                this.ViewModelElement.PropertyChanged -= this.HandleViewModelElementPropertyChanged;
                this.ViewModelElement = null;
            }
        }

        protected void OnComboBoxParameterControlPropertyChanged(string propertyName)
        {
            bool propertiesChanged;

            if (propertiesChanged = string.IsNullOrEmpty(propertyName) ||
                (propertyName == SeEditableComboBoxControlViewModel.PropertyNames.Choices))
            {
                this.SetChoices(this.ViewModelElement.Choices);
                this.SetValue(this.ViewModelElement.Value);
            }

            if (propertiesChanged ||
                (propertyName == SeEditableComboBoxControlViewModel.PropertyNames.MaxLength))
            {
                this.MaxLength = this.ViewModelElement.MaxLength;
            }

            if (propertiesChanged || 
                (propertyName == SeEditableComboBoxControlViewModel.PropertyNames.Enabled) ||
                (propertyName == SeEditableComboBoxControlViewModel.PropertyNames.ReadOnly))
            {
                this._comboBox.Enabled = this.ViewModelElement.Enabled && !this.ViewModelElement.ReadOnly;
                this.TabStop = this._comboBox.Enabled;
            }

            if (propertiesChanged || (propertyName == SeEditableComboBoxControlViewModel.PropertyNames.Value))
            {
                this.SetValue(this.ViewModelElement.Value);
            }

            if (this._choices != null)
            {
                this._comboBox.Enabled = this._choices.Count >= 2 && !this.ViewModelElement.ReadOnly && this.ViewModelElement.Enabled;
                this.TabStop = this._comboBox.Enabled;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this._components != null))
            {
                this._components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._comboBox = new ComboBox();
            this.SuspendLayout();

            // _comboBox
            this._comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            this._comboBox.FormattingEnabled = true;
            this._comboBox.Location = new System.Drawing.Point(186, 0);
            this._comboBox.Name = "_comboBox";
            this._comboBox.Size = new System.Drawing.Size(150, 21);
            this._comboBox.TabIndex = 0;

            // SeEditableComboBoxControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._comboBox);
            this.Name = "FdtComboBoxControl";
            this.Controls.SetChildIndex(this._comboBox, 0);
            this.ResumeLayout(false);
        }

        private void DispatchValue()
        {
            var value = this.GetValue();
            if (this.ViewModelElement.Value != value)
            {
                this.ViewModelElement.ApplyValueFromString(value);
            }
        }

        private string GetValue()
        {
            var value = string.Empty;

            if (this._comboBox.SelectedItem != null)
            {
                var selectedItem = (ComboBoxItem)this._comboBox.SelectedItem;
                if (selectedItem != null)
                {
                    value = selectedItem.ChoiceViewModel.Tag;
                }
            }

            return value;
        }

        private void SetValue(string value)
        {
            object selectedItem = null;

            foreach (var item in this._comboBox.Items)
            {
                var comboBoxItem = item as ComboBoxItem;

                if ((comboBoxItem != null) && (comboBoxItem.ChoiceViewModel.Tag == value))
                {
                    selectedItem = item;
                    break;
                }
            }

            this._comboBox.SelectedItem = selectedItem;
        }

        private void HandleComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.DispatchValue();
        }

        private void HandleViewModelElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }

        private void ResizeControls()
        {
            var labelControl = this.LabelControl;
            var unitControl = this.UnitControl;
            var iconControl = this.StateIconControl;

            // update label: set location, size and padding
            labelControl.Location = System.Drawing.Point.Empty;
            labelControl.Size = this.CalculateLabelSize(
                LabelWidth <= 0 ? UiControlConstants.FdtControlLabelWidth : LabelWidth, 
                UiControlConstants.ComboboxLabelHeight);
            var controlHeight = labelControl.Height;

            // update icon 
            iconControl.Left = labelControl.Right;
            iconControl.Top = 0;
            iconControl.Size = new System.Drawing.Size(UiControlConstants.IconWidth, UiControlConstants.IconHeight);
            controlHeight = controlHeight > iconControl.Height ? controlHeight : iconControl.Height;

            // update combo box
            this._comboBox.Left = iconControl.Right + UiControlConstants.ComboboxGapIconCombo;
            this._comboBox.Top = 0;
            var comboBoxWidth = this._controlWidth != 0 ? this._controlWidth : UiControlConstants.ComboboxWidth;
            this._comboBox.Size = new System.Drawing.Size(comboBoxWidth, UiControlConstants.ComboboxHeight);

            controlHeight = controlHeight > this._comboBox.Height ? controlHeight : this._comboBox.Height;

            // update unit: set location, size and padding
            unitControl.Left = this._comboBox.Right + UiControlConstants.ComboboxGapComboUnit;
            unitControl.Top = 0;
            unitControl.Size = new System.Drawing.Size(
                UnitWidth <= 0 ? UiControlConstants.ComboboxUnitLabelWidth : UnitWidth, 
                UiControlConstants.ComboboxUnitLabelHeight);
            controlHeight = controlHeight > unitControl.Height ? controlHeight : unitControl.Height;

            // update overall size
            this.Size = new System.Drawing.Size(unitControl.Right, controlHeight);
        }

        private void SetChoices(IList<ChoiceViewModel> choices)
        {
            this._choices = null;
            if (choices != null)
            {
                this._choices = new ReadOnlyCollection<ChoiceViewModel>(choices);
            }

            this._comboBox.Items.Clear();
            if (this._choices != null)
            {
                foreach (var choice in this._choices)
                {
                    var item = new ComboBoxItem(choice);
                    this._comboBox.Items.Add(item);
                }
            }
        }

        private void UpdateProperty(string propertyName)
        {
            this.OnControlPropertyChanged(this.ViewModelElement, propertyName);
            this.OnParameterControlPropertyChanged(this.ViewModelElement, propertyName);
            this.OnComboBoxParameterControlPropertyChanged(propertyName);
        }

        #region lean and mean stuff
        private class ComboBoxItem
        {
            public ComboBoxItem(ChoiceViewModel choiceViewModel)
            {
                ChoiceViewModel = choiceViewModel;
            }

            public ChoiceViewModel ChoiceViewModel
            {
                get;
                private set;
            }

            public override string ToString()
            {
                return ChoiceViewModel.Caption;
            }
        }
        #endregion
    }
}
