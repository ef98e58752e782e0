namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// One named bit (or group of bits) of a bit-enumerated control.
    /// </summary>
    public class BitEnumeratorViewModel : ViewModelElement
    {
        private string _label;
        private string _tooltip;
        private long _value;
        private bool _bitSet;
        private bool _readOnly;
        private bool _enabled = true;

        public string Label
        {
            get { return _label; }
            set { SetProperty(ref _label, value); }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set { SetProperty(ref _tooltip, value); }
        }

        /// <summary>
        /// The bits this enumerator stands for.
        /// </summary>
        public long Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        /// <summary>
        /// Whether the bits are set; raises "BitSet", on which the owning control recomputes its value.
        /// </summary>
        public bool BitSet
        {
            get { return _bitSet; }
            set { SetProperty(ref _bitSet, value); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { SetProperty(ref _readOnly, value); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }

        /// <summary>
        /// Makes the given control this enumerator's Parent.
        /// </summary>
        public void SetBitEnumeratedControlViewModel(BitEnumeratedControlViewModel bitEnumeratedControlViewModel)
        {
            Parent = bitEnumeratedControlViewModel;
        }
    }
}
