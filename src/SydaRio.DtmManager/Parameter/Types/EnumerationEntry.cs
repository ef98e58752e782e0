using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// One choice of an <see cref="EnumerationOfflineParameter"/>.
    /// </summary>
    public class EnumerationEntry
    {
        public EnumerationEntry(int value, ResourceToken caption)
        {
            Value = value;
            Caption = caption;
        }

        public int Value { get; }

        public ResourceToken Caption { get; }

        /// <summary>Free data of the caller, e.g. the id of the group or parameter the entry stands for.</summary>
        public object Tag { get; set; }
    }
}
