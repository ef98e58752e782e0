namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// Reads and writes a parameter's properties by property id (see <see cref="ParameterPropertyId"/>).
    /// Values are converted to and from the property's type with the invariant culture.
    /// </summary>
    public interface IPropertyAccessor
    {
        T GetProperty<T>(ushort propertyId);

        void SetProperty<T>(ushort propertyId, T value);
    }
}
