using SydaRio.DtmManager.DtmUi.ViewModel;

namespace QuavoLix.Controls.SeText
{
    /// <summary>
    /// ViewModel class for the class <see cref="DtmUi.WinFormsControls.SeTextControl"/>.
    /// </summary>
    public class SeTextControlViewModel : TypedParameterControlViewModel<string>
    {
        /// <summary>
        /// Defines whether the control should be sized automatically or not.
        /// </summary>
        private bool _autoSize;

        /// <summary>
        /// Height of the actual control
        /// </summary>
        private int _controlHeight;

        /// <summary>
        /// Width of the actual input control
        /// </summary>
        private int _controlWidth;

        /// <summary>
        /// Size of the string that can be entered
        /// </summary>
        private int _stringLength;

        /// <summary>
        /// Validator
        /// </summary>
        private IValidator _validator;

        /// <summary>
        /// Witth of the label
        /// </summary>
        private int _labelWidth;

        /// <summary>
        /// Width of the unit label
        /// </summary>
        private int _unitWidth;

        /// <summary>
        /// Gets or sets a value indicating whether the control should size itself automatically
        /// to fit the text as it is entered; if false the control should remain the same size no matter
        /// how much text is entered into it.
        /// </summary>
        public bool AutoSize
        {
            get
            {
                return this._autoSize;
            }

            set
            {
                this.SetProperty(ref this._autoSize, value, PropertyNames.AutoSize);
            }
        }

        /// <summary>
        /// Gets or sets the height of the control.
        /// </summary>
        public int ControlHeight
        {
            get
            {
                return this._controlHeight;
            }

            set
            {
                this.SetProperty(ref this._controlHeight, value, PropertyNames.ControlHeight);
            }
        }

        /// <summary>
        /// Gets or sets the width of the server control.
        /// </summary>
        public int ControlWidth
        {
            get
            {
                return this._controlWidth;
            }

            set
            {
                this.SetProperty(ref this._controlWidth, value, PropertyNames.ControlWidth);
            }
        }

        /// <summary>
        /// Gets or sets the string length of the server control.
        /// </summary>
        public int StringLength
        {
            get
            {
                return this._stringLength;
            }

            set
            {
                this.SetProperty(ref this._stringLength, value, PropertyNames.StringLength);
                // Truncation only happens for a positive limit, so a length of zero or less means
                // no limit. For example, with a limit of 4 the value "ABCDEF" becomes "ABCD".
                // Because the limit is stored before the check, the new limit is the one applied.
                if (!string.IsNullOrEmpty(Value) && this._stringLength > 0 && Value.Length > this._stringLength)
                {
                    // The cut value goes through the Value setter rather than the field, so
                    // listeners see the shortened text. It is not revalidated here; validation
                    // runs only through ApplyValueFromString.
                    this.Value = Value.Substring(0, this._stringLength);
                }
            }
        }

        /// <summary>
        /// Gets or sets the validator.
        /// </summary>
        public IValidator Validator
        {
            get
            {
                return this._validator;
            }

            set
            {
                this.SetProperty(ref this._validator, value, PropertyNames.Validator);
                // Swapping the validator re-runs validation on the current value so that Valid and
                // ValidatorError match the new rules. Assigning null clears any earlier error,
                // because Validate then reports valid.
                this.ApplyValueFromString(this.Value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the label control.
        /// </summary>
        public int LabelWidth
        {
            get
            {
                return this._labelWidth;
            }

            set
            {
                this.SetProperty(ref this._labelWidth, value, PropertyNames.LabelWidth);
            }
        }

        /// <summary>
        /// Gets or sets the width of the unit control(s).
        /// </summary>
        public int UnitWidth
        {
            get
            {
                return this._unitWidth;
            }

            set
            {
                this.SetProperty(ref this._unitWidth, value, PropertyNames.UnitWidth);
            }
        }

        /// <summary>
        /// Derived types should override this method to first check whether the string is valid using the Validator,
        /// then to attempt to parse it into a value of the generic type, <typeparamref name="T"/>, and then assign it
        /// to the Value property
        /// </summary>
        /// <param name="value">The string value of the control to parse.</param>
        public override void ApplyValueFromString(string value)
        {
            string errorMessage;
            // Validation runs before the value is stored, and the value is stored even when it
            // fails. An invalid entry therefore stays visible, flagged by Valid and
            // ValidatorError.
            bool valid = this.Validate(value, out errorMessage);
            this.ValidatorError = errorMessage;
            this.Valid = valid;
            // The text is not cut to StringLength at this point; truncation happens only when
            // StringLength itself is set.
            this.Value = value;
        }

        /// <summary>
        /// Derived types should override this method to convert the <see cref="TypedParameterControlViewModel{T}.Value"/>
        /// property to its string representation.
        /// </summary>
        public override string ConvertValueToString()
        {
            return this.Value;
        }

        /// <summary>
        /// Validates the specified value and optionally outputs the validation error.
        /// </summary>
        /// <param name="value">
        /// The value to be validated.
        /// </param>
        /// <param name="validatorError">
        /// The validator Error.
        /// </param>
        /// <returns>
        /// A value indicating whether the value is valid.
        /// </returns>
        private bool Validate(string value, out string validatorError)
        {
            bool valid = true;
            validatorError = string.Empty;

            // With no validator every value counts as valid, null included. The null check applies
            // only when a validator exists.
            if (this.Validator != null)
            {
                // A null value is rejected here before the validator sees it, so IsValid is only
                // ever called with a non-null string.
                if (object.ReferenceEquals(null, value))
                {
                    validatorError = "A null value is invalid.";
                    valid = false;
                }
                else
                {
                    valid = this.Validator.IsValid(value);
                    if (!valid)
                    {
                        // The error text comes from the validator only on failure; a passing value
                        // leaves the message empty, never null.
                        validatorError = this.Validator.ErrorMessage;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Names of all the properties that can generate property changed notifications
        /// for this class.
        /// </summary>
        public static class PropertyNames
        {
            /// <summary>
            /// These strings must match the property names exactly, because they are raised in
            /// change notifications.
            /// </summary>
            public const string AutoSize = "AutoSize";
            public const string ControlHeight = "ControlHeight";
            public const string ControlWidth = "ControlWidth";
            public const string StringLength = "StringLength";
            public const string Validator = "Validator";
            public const string LabelWidth = "LabelWidth";
            public const string UnitWidth = "UnitWidth";
            public const string Value = "Value";
            public const string Enabled = "Enabled";
            public const string ReadOnly = "ReadOnly";
        }
    }
}
