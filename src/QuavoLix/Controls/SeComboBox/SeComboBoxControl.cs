using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System.CodeDom.Compiler;

namespace QuavoLix.Controls.SeComboBox
{
   [GeneratedCodeAttribute("Visual Studio", "9.0.0.0")]
   public class SeComboBoxControl : FdtParameterControl, IDtmUiArea<SeComboBoxControlViewModel>
    {
        #region private member variables

        private ReadOnlyCollection<ChoiceViewModel> _choices;
        private int _controlWidth;
        #endregion

        #region Constructor & Destructor

        public SeComboBoxControl()
        {
            InitializeComponent();

            _comboBox.SelectedIndexChanged += (HandleComboBoxSelectedIndexChanged);
        }

        #endregion

        #region public properties

        public SeComboBoxControlViewModel ViewModelElement { get; private set; }
        public int LabelWidth { get; set; }
        public int UnitWidth { get; set; }

        #endregion

        #region public methods


        public void AttachViewModelElement(SeComboBoxControlViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();

            ViewModelElement = viewModelElement;
            UpdateProperty(null);
            ViewModelElement.PropertyChanged += (HandleViewModelElementPropertyChanged);

            StateIconControl.AttachViewModelElement(viewModelElement);

            _controlWidth = ViewModelElement.ControlWidth;
            LabelWidth = ViewModelElement.LabelWidth;
            UnitWidth = ViewModelElement.UnitWidth;

            ResizeControls();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                StateIconControl.ReleaseViewModelElement();
                ViewModelElement.PropertyChanged -= HandleViewModelElementPropertyChanged;
                ViewModelElement = null;
            }
        }

        #endregion

        #region protected methods

        protected void OnComboBoxParameterControlPropertyChanged(string propertyName)
        {
            bool emptyProperty = string.IsNullOrEmpty(propertyName);

            if (emptyProperty || propertyName == "Choices")
            {
                SetChoices(ViewModelElement.Choices);
                SetValue(ViewModelElement.Value);
            }

            if (emptyProperty
                || propertyName == "Enabled"
                || propertyName == "ReadOnly")
            {
                _comboBox.Enabled = (ViewModelElement.Enabled && !ViewModelElement.ReadOnly);
                TabStop = _comboBox.Enabled;
            }

            if (emptyProperty || propertyName == "Value")
            {
                SetValue(ViewModelElement.Value);
            }

            if (_choices != null)
            {
                _comboBox.Enabled = _choices.Count >= 2 && !ViewModelElement.ReadOnly && ViewModelElement.Enabled;
                TabStop = _comboBox.Enabled;
            }
        }

        #endregion

        #region private methods

        private void DispatchValue()
        {
            string value = GetValue();

            if (ViewModelElement.Value != value)
            {
                ViewModelElement.ApplyValueFromString(value);
            }
        }

        private string GetValue()
        {
            string value = string.Empty;

            if (_comboBox.SelectedItem != null)
            {
                ComboBoxItem comboBoxItem = (ComboBoxItem)_comboBox.SelectedItem;
                if (comboBoxItem != null) 
                {
                    value = comboBoxItem.ChoiceViewModel.Tag;
                }
            }
            return value;
        }

        private void SetValue(string value)
        {
            object selectedItem = null;
            foreach (object item in _comboBox.Items)
            {
                ComboBoxItem comboBoxItem = item as ComboBoxItem;
                if (comboBoxItem != null)
                {
                    if (comboBoxItem.ChoiceViewModel.Tag == value)
                    {
                        selectedItem = item;
                        break;
                    }
                }
            }
            _comboBox.SelectedItem = selectedItem;
        }

        private void HandleComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // A user always selects an item; a selection cleared by SetChoices or SetValue (a value
            // that is none of the choices) is not sent back to the view model as an empty value.
            if (_comboBox.SelectedItem != null)
            {
                DispatchValue();
            }
        }

        private void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void ResizeControls()
        {
            Label labelControl = LabelControl;
            Label unitControl = UnitControl;
            ParameterStateIcon stateIconControl = StateIconControl;

            // Label control must be handled different because it can be multiline
            labelControl.Location = Point.Empty;
            labelControl.Size = base.CalculateLabelSize(LabelWidth <= 0 ? UiControlConstants.FdtControlLabelWidth : LabelWidth, UiControlConstants.ComboboxLabelHeight);

            int height = labelControl.Height;

            stateIconControl.Left = labelControl.Right;
            stateIconControl.Top = 0;
            stateIconControl.Size = new Size(UiControlConstants.IconWidth, UiControlConstants.IconHeight);
            height = (height > stateIconControl.Height ? height : stateIconControl.Height);

            _comboBox.Left = stateIconControl.Right + UiControlConstants.ComboboxGapIconCombo;
            _comboBox.Top = 0;

            // compute the combo box width (configured width or default)
            int textBoxWidth = _controlWidth != 0 ? _controlWidth : UiControlConstants.ComboboxWidth;

            _comboBox.Size = new Size(textBoxWidth, UiControlConstants.ComboboxHeight);
            height = (height > _comboBox.Height ? height : _comboBox.Height);

            unitControl.Left = (_comboBox.Right + UiControlConstants.ComboboxGapComboUnit);
            unitControl.Top = 0;
            unitControl.Size = new Size(UnitWidth <= 0 ? UiControlConstants.ComboboxUnitLabelWidth : UnitWidth, UiControlConstants.ComboboxUnitLabelHeight);
            height = (height > unitControl.Height ? height : unitControl.Height);

            Size = new Size(unitControl.Right, height);
        }

        private void SetChoices(IList<ChoiceViewModel> choices)
        {
            _choices = null;

            if (choices != null)
            {
                _choices = new ReadOnlyCollection<ChoiceViewModel>(choices);
            }

            _comboBox.Items.Clear();
            if (_choices != null)
            {
                foreach (ChoiceViewModel choice in _choices)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem(choice);
                    _comboBox.Items.Add(comboBoxItem);
                }
            }
        }

        private void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            OnComboBoxParameterControlPropertyChanged(propertyName);
        }

        #endregion

        #region private classes

        private class ComboBoxItem
        {
            public ComboBoxItem(ChoiceViewModel choiceViewModel)
            {
                ChoiceViewModel = choiceViewModel;
            }

            public ChoiceViewModel ChoiceViewModel { get; private set; }

            public override string ToString()
            {
                return ChoiceViewModel.Caption;
            }
        }

        #endregion

        #region Dispose Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer _components = null;
        private ComboBox _comboBox;

        private void InitializeComponent()
        {
            this._comboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();

            // 
            // _comboBox
            // 
            this._comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBox.FormattingEnabled = true;
            this._comboBox.Location = new System.Drawing.Point(186, 0);
            this._comboBox.Name = "_comboBox";
            this._comboBox.Size = new System.Drawing.Size(150, 21);
            this._comboBox.TabIndex = 0;

            // 
            // FdtComboBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._comboBox);
            this.Name = "FdtComboBoxControl";
            this.Controls.SetChildIndex(this._comboBox, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
