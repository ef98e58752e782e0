using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System.CodeDom.Compiler;

namespace QuavoLix.Controls.SeNumericUpDown
{
    /// <summary>
    /// Text parameter control view that connects to a <see cref="SeNumericUpDownControlViewModel"/>
    /// </summary>
    [GeneratedCode("Visual Studio", "9.0.0.0")]
    public class SeNumericUpDownControl : FdtParameterControl, IDtmUiArea<SeNumericUpDownControlViewModel>
    {
        private IContainer _components;
        private NumericUpDown _textBox;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._textBox = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._textBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _textBox
            // 
            this._textBox.Location = new System.Drawing.Point(186, 0);
            this._textBox.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(150, 20);
            this._textBox.TabIndex = 1;
            this._textBox.TextChanged += new System.EventHandler(this.HandleTextBoxTextChanged);
            this._textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleTextBoxKeyPress);
            this._textBox.Leave += new System.EventHandler(this.HandleTextBoxLeave);
            // 
            // SeNumericUpDownControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._textBox);
            this.Name = "SeNumericUpDownControl";
            this.Controls.SetChildIndex(this._textBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textBox)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        ///     Creates a new instance of the <see cref="SeNumericUpDownControl"/> class.
        /// </summary>
        public SeNumericUpDownControl()
        {
            InitializeComponent();
            _textBox.AutoSize = false;
            _textBox.Maximum = int.MaxValue;
        }

        /// <summary>
        /// Height of the control
        /// </summary>
        public int ControlHeight { get; set; }

        /// <summary>
        /// Width of the control
        /// </summary>
        public int ControlWidth { get; set; }

        /// <summary>
        /// Width of the Label part
        /// </summary>
        public int LabelWidth { get; set; }

        /// <summary>
        /// Width of the Unit part
        /// </summary>
        public int UnitWidth { get; set; }

        readonly int _defaultMaxLength = 0x7FFF;

        /// <summary>
        ///     Gets the default maximum legth for the text box.
        /// </summary>
        public int DefaultMaxLength => _defaultMaxLength;

        /// <summary>
        ///     If set to true the edit box is resized to fit its input.
        /// </summary>
        public bool TextBoxAutoSize { get; set; }

        /// <summary>
        ///     Gets the associated view model element (used by the generated sources to wire this control data).
        /// </summary>
        public SeNumericUpDownControlViewModel ViewModelElement { get; private set; }
        
        /// <summary>
        ///     Gets the numeric up-down control.
        /// </summary>
        protected NumericUpDown NumericUpDownControl
        {
            get { return _textBox; }
        }

        /// <summary>
        ///     Attaches the <see cref="SeNumericUpDownControlViewModel"/> and applies its current state to this control.
        /// </summary>
        /// <param name="viewModelElement">
        ///     The new view model to apply and use from now on.
        /// </param>
        public void AttachViewModelElement(SeNumericUpDownControlViewModel viewModelElement)
        {
            if (viewModelElement == null)
                throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            UpdateProperty(null);
            ViewModelElement.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
            StateIconControl.AttachViewModelElement(viewModelElement);
            TextBoxAutoSize = ViewModelElement.AutoSize;
            ControlHeight = ViewModelElement.ControlHeight;
            ControlWidth = ViewModelElement.ControlWidth;
            LabelWidth = ViewModelElement.LabelWidth;
            UnitWidth = ViewModelElement.UnitWidth;

            ResizeControls();
        }

        /// <summary>
        ///     Releases the current <see cref="SeNumericUpDownControlViewModel"/> and applies its current state to this control.
        /// </summary>
        /// <remarks>
        ///     This method should be called when this control is finalized.
        /// </remarks>
        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                StateIconControl.ReleaseViewModelElement();
                ViewModelElement.PropertyChanged -= new PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
                ViewModelElement = null;
            }
        }


        /// <summary>
        ///     Handles key presses for the text box.
        /// </summary>
        /// <param name="e">
        ///     Details on the current key press.
        /// </param>
        /// <remarks>
        ///     Derived classes can override this method to perform custom processing of key presses.
        /// </remarks>
        protected virtual void HandleKeyPress(KeyPressEventArgs e)
        {
            e.Handled = false;
        }


        /// <summary>
        ///     Handles text changes for the text box.
        /// </summary>
        /// <remarks>
        ///     Derived classes can override this method to perform custom processing of text changes.
        /// </remarks>
        /// <returns>
        ///     <c>true</c> if the text should be validated; otherwise <c>false</c>.
        /// </returns>
        protected virtual bool HandleTextChanged()
        {
            return true;
        }


        /// <summary>
        ///     Updates the control to reflect property changes in the associated <see cref="SeNumericUpDownControlViewModel"/>.
        /// </summary>
        /// <param name="propertyName">
        ///     The name of the property that changed.
        /// </param>
        protected void OnTextParameterControlPropertyChanged(string propertyName)
        {
            // Update the value if the value property changed or the object has just been initialized
            bool isInitialization = string.IsNullOrEmpty(propertyName);
            if (isInitialization || propertyName == SeNumericUpDownControlViewModel.PropertyNames.Value)
            {
                _textBox.Text = ViewModelElement.Value;
                ValidateTextValue();
            }

            // Update read only and enabled if one of those properties changed or the object has just been initialized
            if (isInitialization || propertyName == SeNumericUpDownControlViewModel.PropertyNames.Enabled || propertyName == SeNumericUpDownControlViewModel.PropertyNames.ReadOnly)
            {
                _textBox.ReadOnly = !ViewModelElement.Enabled || ViewModelElement.ReadOnly;
                _textBox.Enabled = !_textBox.ReadOnly;
            }
        }


        /// <summary>
        ///     Validates the <see cref="TextBox.Text"/> to ensure that it meets requirements for the data type that this class encapsulates.
        /// </summary>
        protected void ValidateTextValue()
        {
            if (ViewModelElement.Validator != null)
            {
                bool isValid = ViewModelElement.Validator.IsValid(_textBox.Text);
                ViewModelElement.ValidatorError = isValid ? string.Empty : ViewModelElement.Validator.ErrorMessage;
                ViewModelElement.Valid = isValid;
            }
        }


        void DispatchValue()
        {
            if (ViewModelElement.Value != _textBox.Text)
            {
                ViewModelElement.ApplyValueFromString(_textBox.Text);
            }
        }

        void HandleTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeyPress(e);
            if (!e.Handled)
            {
                // Use the enter key to commit the data entered
                if (e.KeyChar == '\r')
                {
                    DispatchValue();
                    e.Handled = true;
                }
            }
        }

        void HandleTextBoxLeave(object sender, EventArgs e)
        {
            DispatchValue();
        }

        void HandleTextBoxTextChanged(object sender, EventArgs e)
        {
            if (HandleTextChanged())
            {
                ValidateTextValue();
            }
        }

        void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        /// <summary>
        /// Resizes and positions all the child controls
        /// </summary>
        void ResizeControls()
        {
            // Resize Label
            Label label = LabelControl;
            Label unit = UnitControl;
            ParameterStateIcon icon = StateIconControl;

            // Label Location
            label.Location = Point.Empty;

            // Autosize label vs using the layout width
            label.Size = CalculateLabelSize((LabelWidth <= 0 ? UiControlConstants.FdtControlLabelWidth : LabelWidth), UiControlConstants.TextFieldLabelHeight);
            if (LabelLines > 1)
            {
                label.TextAlign = ContentAlignment.TopLeft;
            }

            int height = label.Height;

            icon.Left = label.Right;
            icon.Top = 0;
            icon.Size = new Size(UiControlConstants.IconWidth, UiControlConstants.IconHeight);

            height = (height > icon.Height ? height : icon.Height);

            int boxWidth = (ControlWidth != 0) ? ControlWidth : UiControlConstants.TextFieldWidth;
            _textBox.Left = icon.Right + UiControlConstants.TextFieldGapIconText;
            _textBox.Top = 0;
            int oneLineHeight = (ControlHeight != 0) ? ControlHeight : UiControlConstants.TextFieldHeight;
            _textBox.Size = new Size(boxWidth, oneLineHeight);

            height = (height > _textBox.Height ? height : _textBox.Height);

            unit.Left = _textBox.Right + UiControlConstants.TextFieldGapTextUnit;
            unit.Top = 0;
            unit.Size = new Size((UnitWidth <= 0 ? UiControlConstants.TextFieldUnitLabelWidth : UnitWidth), oneLineHeight);

            height = (height > unit.Height ? height : unit.Height);

            Size = new Size(unit.Right, height);
        }

        void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            OnTextParameterControlPropertyChanged(propertyName);
        }
    }
}
