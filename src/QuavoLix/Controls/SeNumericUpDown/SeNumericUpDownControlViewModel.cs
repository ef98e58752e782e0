/*
 * View model for a string-valued field with layout settings and optional validation. Every value
 * goes through ApplyValueFromString. That method runs Validate first, then stores the error text
 * and the Valid flag, and only then writes Value, so anything that reacts to Value sees validity
 * already updated. Setting Validator checks the current value again at once, and setting
 * StringLength may trim the value and check it again. With no validator, every value, null
 * included, counts as valid and has an empty error.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;


namespace QuavoLix.Controls.SeNumericUpDown
{
    public class SeNumericUpDownControlViewModel : TypedParameterControlViewModel<string>
    {
        #region Fields

        private bool _autoSize;
        private int _controlHeight;
        private int _controlWidth;
        private int _stringLength;
        private IValidator _validator;
        private int _labelWidth;
        private int _unitWidth;
        #endregion

        #region Properties
        /// <summary>
        /// The layout properties only store a number or flag and raise a change notice; nothing in
        /// this class reads them.
        /// </summary>
        public bool AutoSize
        {
            get { return _autoSize; }
            set { SetProperty(ref _autoSize, value, PropertyNames.AutoSize); }
        }

        public int ControlHeight
        {
            get { return _controlHeight; }
            set { SetProperty(ref _controlHeight, value, PropertyNames.ControlHeight); }
        }

        public int ControlWidth
        {
            get { return _controlWidth; }
            set { SetProperty(ref _controlWidth, value, PropertyNames.ControlWidth); }
        }

        public int StringLength
        {
            get { return _stringLength; }
            set
            {
                // A cap of zero or less means no cap. A longer value is cut down at once and checked
                // again, so with a cap of 4, "12345" becomes "1234".
                SetProperty(ref _stringLength, value, PropertyNames.StringLength);
                if (!string.IsNullOrEmpty(Value) && _stringLength > 0 && Value.Length > _stringLength)
                {
                    ApplyValueFromString(Value.Substring(0, _stringLength));
                }
            }
        }

        public IValidator Validator
        {
            get { return _validator; }
            set
            {
                SetProperty(ref _validator, value, PropertyNames.Validator);
                // Runs validation again on the current value so Valid and ValidatorError match the
                // new validator; clearing it to null makes the current value valid with an empty
                // error.
                ApplyValueFromString(Value);
            }
        }

        public int LabelWidth
        {
            get { return _labelWidth; }
            set { SetProperty(ref _labelWidth, value, PropertyNames.LabelWidth); }
        }

        public int UnitWidth
        {
            get { return _unitWidth; }
            set { SetProperty(ref _unitWidth, value, PropertyNames.UnitWidth); }
        }
        #endregion

        #region Methods
        public override void ApplyValueFromString(string value)
        {
            string validatorError;
            bool valid = Validate(value, out validatorError);

            // Error and flag are set before Value so they are already current when the Value
            // change notice fires.
            ValidatorError = validatorError;
            Valid = valid;

            // Value is stored even when it fails validation, so an invalid entry stays in place
            // next to its error.
            Value = value;
        }

        public override string ConvertValueToString()
        {
            // Returns the stored string unchanged, null included.
            return Value;
        }

        /// <summary>
        /// Returns true with an empty error when no validator is set. With a validator, null is
        /// rejected here before the validator is called, so the validator never receives null.
        /// </summary>
        private bool Validate(string value, out string validatorError)
        {
            bool valid = true;
            validatorError = string.Empty;

            // validate string is within the target programs limitations
            if (null != Validator)
            {
                if (ReferenceEquals(null, value))
                {
                    validatorError = "A null value is invalid.";
                    valid = false;
                }
                else
                {
                    valid = Validator.IsValid(value);
                    if (!valid)
                    {
                        // The message is read from the validator only on failure, so a valid value
                        // always leaves an empty error.
                        validatorError = Validator.ErrorMessage;
                    }
                }
            }
            return valid;
        }
        #endregion

        #region Nested Classes

        public static class PropertyNames
        {
            public const string AutoSize = "AutoSize";
            public const string ControlHeight = "ControlHeight";
            public const string ControlWidth = "ControlWidth";
            public const string StringLength = "StringLength";
            public const string Validator = "Validator";
            public const string LabelWidth = "LabelWidth";
            public const string UnitWidth = "UnitWidth";
            /// <summary>
            /// Value, Enabled and ReadOnly name properties that are not declared in this class.
            /// </summary>
            public const string Value = "Value";
            public const string Enabled = "Enabled";
            public const string ReadOnly = "ReadOnly";
        }
        #endregion
    }
}
