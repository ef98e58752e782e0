using System.Collections.Generic;
using System.Linq;

namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// A parameter whose int value selects one of its entries; a value that no entry has is invalid.
    /// </summary>
    public class EnumerationOfflineParameter : ValueParameter<int>
    {
        public EnumerationOfflineParameter(string id)
            : base(id)
        {
            Entries = new List<EnumerationEntry>();
        }

        public List<EnumerationEntry> Entries { get; set; }

        /// <summary>The entry whose value is the parameter's value, or null.</summary>
        public EnumerationEntry SelectedEntry => Entries?.FirstOrDefault(entry => entry.Value == Value);

        protected override bool IsValueValid()
        {
            return SelectedEntry != null;
        }

        protected override object GetPropertyValue(ushort propertyId)
        {
            if (propertyId != (ushort)ParameterPropertyId.SelectedValueText)
            {
                return base.GetPropertyValue(propertyId);
            }

            var caption = SelectedEntry?.Caption;
            return caption == null ? null : caption.IsConstant ? caption.ConstantValue : caption.Token;
        }
    }
}
