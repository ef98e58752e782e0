namespace QuavoLix.Controls.SeText
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows.Forms;

    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    [GeneratedCode("Visual Studio", "9.0.0.0")]
    public class SeTextControl : FdtParameterControl, IDtmUiArea<SeTextControlViewModel>
    {
        private IContainer _components;

        private FdtTextBox _textBox;

        private int _maxLength;

        private readonly int _defaultMaxLength = 32767;
        
        public SeTextControl()
        {
            InitializeComponent();

            this._textBox.AutoSize = false;
        }

        public int ControlHeight
        {
            get;
            set;
        }

        public int ControlWidth
        {
            get;
            set;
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

        public int DefaultMaxLength
        {
            get
            {
                return this._defaultMaxLength;
            }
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
                    this._textBox.MaxLength = this._maxLength > 0 ? this._maxLength : this._defaultMaxLength;
                }
            }
        }

        public bool TextBoxAutoSize
        {
            get;
            set;
        }

        public SeTextControlViewModel ViewModelElement
        {
            get;
            private set;
        }

        protected TextBox TextControl
        {
            get
            {
                return this._textBox;
            }
        }

        public void AttachViewModelElement(SeTextControlViewModel viewModelElement)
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

            this.TextBoxAutoSize = this.ViewModelElement.AutoSize;
            this.ControlHeight = this.ViewModelElement.ControlHeight;
            this.ControlWidth = this.ViewModelElement.ControlWidth;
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this._components != null))
            {
                this._components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected virtual void HandleKeyPress(KeyPressEventArgs e)
        {
            // Do nothing by default
            e.Handled = false;
        }

        protected virtual bool HandleTextChanged()
        {
            // Do nothing by default
            return true;
        }

        protected void OnTextParameterControlPropertyChanged(string propertyName)
        {
            bool propertiesChanged;

            if (propertiesChanged = string.IsNullOrEmpty(propertyName) || (propertyName == SeTextControlViewModel.PropertyNames.Value))
            {
                this._textBox.Text = this.ViewModelElement.Value;
                this._textBox.Modified = false;
                this.ValidateTextValue();
            }

            if (propertiesChanged || 
                (propertyName == SeTextControlViewModel.PropertyNames.Enabled) ||
                (propertyName == SeTextControlViewModel.PropertyNames.ReadOnly))
            {
                // disable modifying text field when not enabled or when in maintenance mode (read only)
                this._textBox.ReadOnly = !this.ViewModelElement.Enabled || this.ViewModelElement.ReadOnly;
            }

            if (propertiesChanged || (propertyName == SeTextControlViewModel.PropertyNames.StringLength))
            {
                this.MaxLength = this.ViewModelElement.StringLength;
            }
        }

        protected void ValidateTextValue()
        {
            if (this.ViewModelElement.Validator != null)
            {
                var isValid = this.ViewModelElement.Validator.IsValid(this._textBox.Text);
                this.ViewModelElement.ValidatorError = isValid ? string.Empty : this.ViewModelElement.Validator.ErrorMessage;
                this.ViewModelElement.Valid = isValid;
            }
        }

        private void InitializeComponent()
        {
            this._textBox = new FdtTextBox();
            this.SuspendLayout();

            // _textBox
            this._textBox.Location = new System.Drawing.Point(186, 0);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(150, 20);
            this._textBox.TabIndex = 1;
            this._textBox.TextChanged += new System.EventHandler(this.HandleTextBoxTextChanged);
            this._textBox.Leave += new System.EventHandler(this.HandleTextBoxLeave);
            this._textBox.KeyPress += new KeyPressEventHandler(this.HandleTextBoxKeyPress);

            // SeTextControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._textBox);
            this.Name = "OwnTextControl";
            this.Controls.SetChildIndex(this._textBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void DispatchValue()
        {
            if (this.ViewModelElement.Value != this._textBox.Text)
            {
                this.ViewModelElement.ApplyValueFromString(this._textBox.Text);
            }

            this._textBox.Modified = false;
        }

        private void HandleTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            this.HandleKeyPress(e);

            if (!e.Handled && (e.KeyChar == '\r') && this._textBox.Modified)
            {
                this.DispatchValue();
                e.Handled = true;
            }
        }

        private void HandleTextBoxLeave(object sender, System.EventArgs e)
        {
            if (this._textBox.Modified)
            {
                this.DispatchValue();
            }
        }

        private void HandleTextBoxTextChanged(object sender, System.EventArgs e)
        {
            if (this.HandleTextChanged())
            {
                this.ValidateTextValue();
            }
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
                UiControlConstants.TextFieldLabelHeight);

            if (this.LabelLines > 1)
            {
                labelControl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            }

            var controlHeight = labelControl.Height;

            // update icon
            iconControl.Left = labelControl.Right;
            iconControl.Top = 0;
            iconControl.Size = new System.Drawing.Size(UiControlConstants.IconWidth, UiControlConstants.IconHeight);
            controlHeight = controlHeight > iconControl.Height ? controlHeight : iconControl.Height;

            var textBoxWidth = ControlWidth != 0 ? ControlWidth : UiControlConstants.TextFieldWidth;
            var maxTextBoxWidth = textBoxWidth;
            if (TextBoxAutoSize && MaxLength > 0)
            {
                maxTextBoxWidth = (int)this.CalculateCharSize().Width * MaxLength;
                maxTextBoxWidth = maxTextBoxWidth > textBoxWidth ? maxTextBoxWidth : textBoxWidth;
            }

            // update text box
            this._textBox.Left = iconControl.Right + UiControlConstants.TextFieldGapIconText;
            this._textBox.Top = 0;
            var controlHeightInput = ControlHeight != 0 ? ControlHeight : UiControlConstants.TextFieldHeight;
            this._textBox.Size = new System.Drawing.Size(maxTextBoxWidth, controlHeightInput);
            controlHeight = controlHeight > this._textBox.Height ? controlHeight : this._textBox.Height;

            // update unit: set location, size and padding
            unitControl.Left = this._textBox.Right + UiControlConstants.TextFieldGapTextUnit;
            unitControl.Top = 0;
            unitControl.Size = new System.Drawing.Size(
                UnitWidth <= 0 ? UiControlConstants.TextFieldUnitLabelWidth : UnitWidth, 
                UiControlConstants.TextFieldUnitLabelHeight);
            controlHeight = controlHeight > unitControl.Height ? controlHeight : unitControl.Height;

            // update overall size
            this.Size = new System.Drawing.Size(unitControl.Right, controlHeight);
        }

        private void UpdateProperty(string propertyName)
        {
            this.OnControlPropertyChanged(this.ViewModelElement, propertyName);
            this.OnParameterControlPropertyChanged(this.ViewModelElement, propertyName);
            this.OnTextParameterControlPropertyChanged(propertyName);
        }
    }
}
