/*
 * Stores a typed value, its default and an assigned flag. The Value setter marks the value
 * assigned, and ApplyDefaultValue copies DefaultValue into Value only while nothing was assigned.
 * Property access by id converts through ConvertTo, so "42" set on an int parameter becomes 42.
 */
namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// A parameter with a typed value and default value (properties Value and DefaultValue).
    /// </summary>
    public abstract class ValueParameter<T> : ParameterCore
    {
        private T _value;
        private T _defaultValue;
        private bool _isAssigned;

        protected ValueParameter(string id, T initialValue = default)
            : base(id)
        {
            _value = initialValue;
            _defaultValue = initialValue;
        }

        public T Value
        {
            get => _value;
            set
            {
                // The flag is set before Set's equality check, so assigning the current value
                // still counts and keeps ApplyDefaultValue from overwriting it.
                _isAssigned = true;
                Set(ref _value, value, (ushort)ParameterPropertyId.Value);
            }
        }

        public T DefaultValue
        {
            get => _defaultValue;
            set => Set(ref _defaultValue, value, (ushort)ParameterPropertyId.DefaultValue);
        }

        public override object GetValue()
        {
            return Value;
        }

        internal override void ApplyDefaultValue()
        {
            if (!_isAssigned)
            {
                // Goes through the Value setter, so rules run if the value changes, and a second
                // call does nothing.
                Value = DefaultValue;
            }
        }

        protected override void AssignValue(object value)
        {
            Value = ConvertTo<T>(value);
        }

        protected override object GetPropertyValue(ushort propertyId)
        {
            return propertyId == (ushort)ParameterPropertyId.DefaultValue ? DefaultValue : base.GetPropertyValue(propertyId);
        }

        protected override void SetPropertyValue(ushort propertyId, object value)
        {
            if (propertyId == (ushort)ParameterPropertyId.DefaultValue)
            {
                DefaultValue = ConvertTo<T>(value);
            }
            else
            {
                base.SetPropertyValue(propertyId, value);
            }
        }
    }
}
