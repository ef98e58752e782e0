using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Globalization;

namespace QuavoLix.Controls.SeBitEnumerated
{
    /// <summary>
    ///     The view model for a "bit enumerated control" where each separate bit has to (in total) be bitset and have a visual enumeration.
    /// </summary>
    public class SeBitEnumeratedControlViewModel : BitEnumeratedControlViewModel
    {
        ReadOnlyCollection<BitEnumeratorViewModel> _bitEnumerators;
        /// <summary>
        ///     Exposes the bit enumerators to the view.
        /// </summary>
        public ReadOnlyCollection<BitEnumeratorViewModel> BitEnumerators => _bitEnumerators;


        /// <summary>
        /// Set while bits are pushed out from Value, so their BitSet changes do not feed back into
        /// a recomputation of Value.
        /// </summary>
        private bool _updatingValues;
        IValidator _validator;
        /// <summary>
        ///     The validator to use for each bitset numeric value (in total this value is also validated for the bitmask).
        /// </summary>
        public IValidator Validator
        {
            get { return _validator; }
            set
            {
                SetProperty(ref _validator, value);
                // Revalidates the current value against the new validator so Valid and
                // ValidatorError never reflect the previous one.
                ApplyValueFromString(Value.ToString(CultureInfo.InvariantCulture));
            }
        }


        private int _labelWidth;
        /// <summary>
        ///     The width of the label in pixels.
        /// </summary>
        public int LabelWidth
        {
            get { return _labelWidth; }
            set { SetProperty(ref _labelWidth, value); }
        }


        /// <summary>
        ///     Validates and converts a string representation to its corresponding value and attempts to update the <see cref="ViewModelElement.Value"/>.
        /// </summary>
        /// <param name="value">
        ///     The string value to validate and parse as the <see cref="ViewModelElement.Value"/> type.
        /// </param>
        public override void ApplyValueFromString(string value)
        {
            string validatorError;
            // Validation result is stored even when parsing fails, so an unparsable string shows
            // the error while Value stays as it was.
            bool valid = Validate(value, out validatorError);
            ValidatorError = validatorError;
            Valid = valid;
            long longVal;
            if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out longVal))
                longVal = Value;
            Value = longVal;
            UpdateBitEnumerators();
        }


        /// <summary>
        ///     Converts the <see cref="ViewModelElement.Value"/> to its corresponding <see cref="string"/> representation.
        /// </summary>
        /// <returns>
        ///     The string representing the <see cref="ViewModelElement.Value"/>.
        /// </returns>
        public override string ConvertValueToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        ///     Sets the possible bit enumerators  on initialization (this read only collection can not be changed by itself).
        /// </summary>
        /// <param name="bitEnumerators">
        ///     <para>The <see cref="BitEnumeratorViewModel"/> collection to use.</para>
        /// </param>
        public void SetBitEnumerators(IList<BitEnumeratorViewModel> bitEnumerators)
        {
            // Only a non-empty collection blocks a second call; an earlier null or empty list may
            // still be replaced.
            if (_bitEnumerators != null && _bitEnumerators.Count > 0)
                throw new ArgumentException("The bit enumerator collection already exists and it can only be set once.");
            if (bitEnumerators != null)
            {
                SetProperty(ref _bitEnumerators, new ReadOnlyCollection<BitEnumeratorViewModel>(bitEnumerators), PropertyNames.BitEnumerators);
                foreach (BitEnumeratorViewModel bitEnumerator in BitEnumerators)
                {
                    // Copies the current ReadOnly and Enabled state once; later changes are not
                    // propagated by this method.
                    bitEnumerator.ReadOnly = ReadOnly;
                    bitEnumerator.Enabled = Enabled;
                    bitEnumerator.SetBitEnumeratedControlViewModel(this);
                    bitEnumerator.PropertyChanged += new PropertyChangedEventHandler(HandleBitEnumeratorPropertyChanged);
                }
            }
        }


        void HandleBitEnumeratorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BitSet")
            {
                if (_updatingValues)
                {
                    return;
                }
                // Rebuilds the whole value as the OR of all set bits, e.g. set bits with values 1
                // and 4 give 5; bits not covered by any enumerator are dropped.
                long val = 0;
                foreach (BitEnumeratorViewModel enumerator in BitEnumerators)
                {
                    if (enumerator.BitSet)
                        val |= enumerator.Value;
                }
                ApplyValueFromString(val.ToString(CultureInfo.InvariantCulture));
            }
        }


        void UpdateBitEnumerators()
        {
            if (BitEnumerators != null)
            {
                _updatingValues = true;
                foreach (BitEnumeratorViewModel enumerator in BitEnumerators)
                {
                    // An enumerator counts as set only when all of its bits are in Value, so a
                    // multi-bit value 6 is unset for Value 4.
                    enumerator.BitSet = (enumerator.Value & Value) == enumerator.Value;
                }
                _updatingValues = false;
            }
        }


        bool Validate(string value, out string validatorError)
        {
            bool valid = true;
            validatorError = string.Empty;
            if (Validator != null)
            {
                // A null string is only rejected when a validator is present; with no validator
                // everything is valid.
                if (null == value)
                {
                    validatorError = "A null value is invalid.";
                    valid = false;
                }
                else
                {
                    valid = Validator.IsValid(value);
                    if (!valid)
                    {
                        validatorError = Validator.ErrorMessage;
                    }
                }
            }
            return valid;
        }


        /// <summary>
        ///     The names of the public properties used in the view model.
        /// </summary>
        public static class PropertyNames
        {
            /// <summary>
            ///     The bit enumerators property name.
            /// </summary>
            public const string BitEnumerators = "BitEnumerators";

            /// <summary>
            ///     The validator property name.
            /// </summary>
            public const string Validator = "Validator";

            public const string LabelWidth = "LabelWidth";
        }
    }
}
