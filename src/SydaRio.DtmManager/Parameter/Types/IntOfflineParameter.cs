/*
 * Keeps optional limits as nullable ints and exposes them through ValueLimit, which reads an unset
 * limit as the open end of the int range. Because of that, IsValueValid needs no null checks. The
 * property ids reach the same limits as plain ints.
 */
namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// An int parameter with optional minimum and maximum; a value outside them is invalid.
    /// </summary>
    public class IntOfflineParameter : ValueParameter<int>
    {
        private int? _minimumValue;
        private int? _maximumValue;

        public IntOfflineParameter(string id)
            : base(id)
        {
        }

        /// <summary>The lower limit; reads as int.MinValue while none is set.</summary>
        public ValueLimit MinimumValue
        {
            get => new ValueLimit(_minimumValue, int.MinValue);
            // Only Limit is kept: an int sets a limit, null removes it, and rules run only when
            // the stored limit changes.
            set => Set(ref _minimumValue, value.Limit, (ushort)ParameterPropertyId.MinimumValue);
        }

        /// <summary>The upper limit; reads as int.MaxValue while none is set.</summary>
        public ValueLimit MaximumValue
        {
            get => new ValueLimit(_maximumValue, int.MaxValue);
            set => Set(ref _maximumValue, value.Limit, (ushort)ParameterPropertyId.MaximumValue);
        }

        protected override bool IsValueValid()
        {
            // Both ends are inclusive. With limits 1 and 10, values 1 and 10 pass and 0 or 11
            // fail; with no limits every int passes.
            return Value >= (int)MinimumValue && Value <= (int)MaximumValue;
        }

        protected override object GetPropertyValue(ushort propertyId)
        {
            switch ((ParameterPropertyId)propertyId)
            {
                case ParameterPropertyId.MinimumValue:
                    return (int)MinimumValue;
                case ParameterPropertyId.MaximumValue:
                    return (int)MaximumValue;
                default:
                    return base.GetPropertyValue(propertyId);
            }
        }

        protected override void SetPropertyValue(ushort propertyId, object value)
        {
            switch ((ParameterPropertyId)propertyId)
            {
                case ParameterPropertyId.MinimumValue:
                    // Property access always stores a concrete int, so writing back a read
                    // int.MinValue turns an unset limit into a set one with the same effect. Null
                    // throws here; a limit is cleared by assigning null to the property itself.
                    MinimumValue = ConvertTo<int>(value);
                    break;
                case ParameterPropertyId.MaximumValue:
                    MaximumValue = ConvertTo<int>(value);
                    break;
                default:
                    base.SetPropertyValue(propertyId, value);
                    break;
            }
        }
    }
}
