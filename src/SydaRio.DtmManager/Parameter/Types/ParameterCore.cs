using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Interfaces.Base;

namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// Common base of the offline parameters: id, alias, texts, display flags, validity, property access by id,
    /// and the link to the committed copy from which <see cref="IsDirty"/> is computed.
    /// </summary>
    public abstract class ParameterCore : IParameter, IBaseProperties, IValueProperties
    {
        // The two links are not state: they are left out when state is copied between working and committed copy.
        [NonSerialized]
        private ParameterModel _model;

        [NonSerialized]
        private ParameterCore _twin;

        private bool _isEditable = true;
        private bool _isValid = true;

        protected ParameterCore(string id)
        {
            Id = id;
            Visible = true;
        }

        public string Id { get; }

        /// <summary>A second name under which GetParameter finds the parameter.</summary>
        public string Alias { get; set; }

        public ResourceToken Label { get; set; }

        public ResourceToken Description { get; set; }

        public ResourceToken Unit { get; set; }

        public bool Visible { get; set; }

        /// <summary>Whether the value may be edited (property Enable; property ReadOnly is its inverse).</summary>
        public bool IsEditable
        {
            get => _isEditable;
            set => Set(ref _isEditable, value, (ushort)ParameterPropertyId.Enable);
        }

        /// <summary>False when a rule has set it false or the value breaks the parameter's own limits.</summary>
        public bool IsValid
        {
            get => _isValid && IsValueValid();
            set => _isValid = value;
        }

        public ResourceToken ValidationError { get; set; }

        public bool IsDirty => _model != null && (_twin == null || !HasSameValue(_twin));

        /// <summary>The working parameter's committed copy, or the committed copy's working parameter.</summary>
        internal ParameterCore Twin => _twin;

        public abstract object GetValue();

        public T GetProperty<T>(ushort propertyId)
        {
            return ConvertTo<T>(GetPropertyValue(propertyId));
        }

        public void SetProperty<T>(ushort propertyId, T value)
        {
            SetPropertyValue(propertyId, value);
        }

        /// <summary>Links the parameter to the model whose rules run when its properties change.</summary>
        internal void AttachTo(ParameterModel model)
        {
            _model = model;
        }

        /// <summary>Sets the value to its default unless a value was assigned.</summary>
        internal abstract void ApplyDefaultValue();

        /// <summary>Copies this working parameter's state into its committed copy, creating it the first time.</summary>
        internal ParameterCore Commit()
        {
            if (_twin == null)
            {
                _twin = (ParameterCore)MemberwiseClone();
                _twin._model = null;
                _twin._twin = this;
            }
            else
            {
                _twin.CopyStateFrom(this);
            }

            return _twin;
        }

        /// <summary>Copies this committed copy's state back into its working parameter and returns that.</summary>
        internal ParameterCore Restore()
        {
            _twin.CopyStateFrom(this);
            return _twin;
        }

        protected abstract void AssignValue(object value);

        protected virtual bool HasSameValue(ParameterCore committed)
        {
            return Equals(GetValue(), committed.GetValue());
        }

        protected virtual bool IsValueValid()
        {
            return true;
        }

        protected virtual object GetPropertyValue(ushort propertyId)
        {
            switch ((ParameterPropertyId)propertyId)
            {
                case ParameterPropertyId.ReadOnly:
                    return !IsEditable;
                case ParameterPropertyId.Enable:
                    return IsEditable;
                case ParameterPropertyId.Value:
                    return GetValue();
                default:
                    throw UnknownProperty(propertyId);
            }
        }

        protected virtual void SetPropertyValue(ushort propertyId, object value)
        {
            switch ((ParameterPropertyId)propertyId)
            {
                case ParameterPropertyId.ReadOnly:
                    IsEditable = !ConvertTo<bool>(value);
                    break;
                case ParameterPropertyId.Enable:
                    IsEditable = ConvertTo<bool>(value);
                    break;
                case ParameterPropertyId.Value:
                    AssignValue(value);
                    break;
                default:
                    throw UnknownProperty(propertyId);
            }
        }

        /// <summary>Stores a property and, when it changed, runs the model's rules whose source it is.</summary>
        protected void Set<TValue>(ref TValue field, TValue value, ushort propertyId)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            _model?.OnPropertyChanged(this, propertyId);
        }

        protected static T ConvertTo<T>(object value)
        {
            return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        protected Exception UnknownProperty(ushort propertyId)
        {
            return new ArgumentOutOfRangeException(nameof(propertyId), propertyId, $"Parameter '{Id}' has no property {propertyId}.");
        }

        private void CopyStateFrom(ParameterCore source)
        {
            for (var type = GetType(); type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized)
                    {
                        field.SetValue(this, field.GetValue(source));
                    }
                }
            }
        }
    }
}
