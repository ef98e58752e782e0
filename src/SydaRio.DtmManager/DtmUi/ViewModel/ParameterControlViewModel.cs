namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Base of controls showing a device parameter: value as text, unit and the flags that make up its state.
    /// </summary>
    public abstract class ParameterControlViewModel : ControlViewModel
    {
        private string _unit;
        private bool _modified;
        private bool _refreshing;
        private bool _available = true;
        private string _semanticError;
        private bool _valid = true;
        private string _validatorError = string.Empty;
        private bool _enableIconTooltip;

        public string Unit
        {
            get { return _unit; }
            set { SetProperty(ref _unit, value); }
        }

        /// <summary>
        /// Whether the DTM reports the parameter as changed against the stored data set.
        /// </summary>
        public bool Modified
        {
            get { return _modified; }
            set { SetState(ref _modified, value, nameof(Modified)); }
        }

        public bool Refreshing
        {
            get { return _refreshing; }
            set { SetProperty(ref _refreshing, value); }
        }

        public bool Available
        {
            get { return _available; }
            set { SetProperty(ref _available, value); }
        }

        /// <summary>
        /// Error the DTM reports for the parameter's value; null or empty when none.
        /// </summary>
        public string SemanticError
        {
            get { return _semanticError; }
            set { SetState(ref _semanticError, value, nameof(SemanticError)); }
        }

        /// <summary>
        /// The validator's verdict on the last value entered.
        /// </summary>
        public bool Valid
        {
            get { return _valid; }
            set { SetState(ref _valid, value, nameof(Valid)); }
        }

        public string ValidatorError
        {
            get { return _validatorError; }
            set { SetProperty(ref _validatorError, value); }
        }

        public bool EnableIconTooltip
        {
            get { return _enableIconTooltip; }
            set { SetProperty(ref _enableIconTooltip, value); }
        }

        /// <summary>
        /// ChangedAndErrorsDetected when the entered value is invalid or a modified value has a semantic error,
        /// Changed when modified, else Unchanged.
        /// </summary>
        internal ParameterState State
        {
            get
            {
                if (!_modified && _valid)
                {
                    return ParameterState.Unchanged;
                }

                return _valid && string.IsNullOrEmpty(_semanticError) ? ParameterState.Changed : ParameterState.ChangedAndErrorsDetected;
            }
        }

        /// <summary>
        /// Validates the text and stores the value.
        /// </summary>
        public abstract void ApplyValueFromString(string value);

        /// <summary>
        /// The value as the text the DTM takes.
        /// </summary>
        public abstract string ConvertValueToString();

        /// <summary>
        /// Sets Valid and ValidatorError from the validator's verdict on the text; without a validator, or without
        /// a value yet (null), it is valid.
        /// </summary>
        private protected void ApplyValidation(IValidator validator, string value)
        {
            bool valid = validator == null || value == null || validator.IsValid(value);
            ValidatorError = valid ? string.Empty : validator.ErrorMessage;
            Valid = valid;
        }

        private void SetState<T>(ref T field, T value, string propertyName)
        {
            if (SetProperty(ref field, value, propertyName))
            {
                Parent?.OnChildStateChanged();
            }
        }
    }
}
