using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A bit mask parameter shown as one check box per bit enumerator. Value is the OR of the set enumerators;
    /// an enumerator counts as set when all of its bits are in Value.
    /// </summary>
    public class BitEnumeratedControlViewModel : TypedParameterControlViewModel<long>
    {
        private IValidator _validator;
        private ReadOnlyCollection<BitEnumeratorViewModel> _bitEnumerators = new List<BitEnumeratorViewModel>().AsReadOnly();
        private bool _updatingBits;

        /// <summary>
        /// Checks the mask; setting it checks the current value again.
        /// </summary>
        public IValidator Validator
        {
            get { return _validator; }
            set
            {
                SetProperty(ref _validator, value);
                ApplyValidation(_validator, ConvertValueToString());
            }
        }

        public ReadOnlyCollection<BitEnumeratorViewModel> BitEnumerators => _bitEnumerators;

        /// <summary>
        /// Replaces the bit enumerators; they take this control's Enabled and ReadOnly and follow Value.
        /// </summary>
        public void SetBitEnumerators(IList<BitEnumeratorViewModel> bitEnumerators)
        {
            foreach (BitEnumeratorViewModel old in _bitEnumerators)
            {
                old.PropertyChanged -= HandleBitEnumeratorPropertyChanged;
            }

            _bitEnumerators = Adopt(bitEnumerators);
            foreach (BitEnumeratorViewModel enumerator in _bitEnumerators)
            {
                enumerator.Enabled = Enabled;
                enumerator.ReadOnly = ReadOnly;
                enumerator.PropertyChanged += HandleBitEnumeratorPropertyChanged;
            }

            InvokePropertyChanged(nameof(BitEnumerators));
            UpdateBits();
        }

        /// <summary>
        /// Validates the text and, when it is an integer, stores it as Value.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            ApplyValidation(_validator, value);
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long mask))
            {
                Value = mask;
            }

            UpdateBits();
        }

        public override string ConvertValueToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        private void UpdateBits()
        {
            _updatingBits = true;
            foreach (BitEnumeratorViewModel enumerator in _bitEnumerators)
            {
                enumerator.BitSet = (enumerator.Value & Value) == enumerator.Value;
            }

            _updatingBits = false;
        }

        private void HandleBitEnumeratorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(BitEnumeratorViewModel.BitSet) || _updatingBits)
            {
                return;
            }

            long mask = 0;
            foreach (BitEnumeratorViewModel enumerator in _bitEnumerators)
            {
                if (enumerator.BitSet)
                {
                    mask |= enumerator.Value;
                }
            }

            ApplyValueFromString(mask.ToString(CultureInfo.InvariantCulture));
        }
    }
}
