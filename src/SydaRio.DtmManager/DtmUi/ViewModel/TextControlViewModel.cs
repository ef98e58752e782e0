namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A text parameter, checked by its validator.
    /// </summary>
    public class TextControlViewModel : TypedParameterControlViewModel<string>
    {
        private bool _autoSize;
        private int _stringLength;
        private int _controlHeight;
        private int _controlWidth;
        private IValidator _validator;

        public bool AutoSize
        {
            get { return _autoSize; }
            set { SetProperty(ref _autoSize, value); }
        }

        /// <summary>
        /// Maximum number of characters; 0 or less means no limit.
        /// </summary>
        public int StringLength
        {
            get { return _stringLength; }
            set { SetProperty(ref _stringLength, value); }
        }

        public int ControlHeight
        {
            get { return _controlHeight; }
            set { SetProperty(ref _controlHeight, value); }
        }

        public int ControlWidth
        {
            get { return _controlWidth; }
            set { SetProperty(ref _controlWidth, value); }
        }

        /// <summary>
        /// Checks entered values; setting it checks the current value again.
        /// </summary>
        public IValidator Validator
        {
            get { return _validator; }
            set
            {
                SetProperty(ref _validator, value);
                ApplyValidation(_validator, Value);
            }
        }

        /// <summary>
        /// Stores the text, valid or not, with Valid and ValidatorError telling the validator's verdict.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            ApplyValidation(_validator, value);
            Value = value;
        }

        public override string ConvertValueToString()
        {
            return Value;
        }
    }
}
