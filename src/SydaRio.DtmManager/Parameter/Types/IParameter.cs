namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// A parameter of a model.
    /// </summary>
    public interface IParameter : IPropertyAccessor
    {
        string Id { get; }

        /// <summary>True while the value differs from the committed one, or the parameter was never committed.</summary>
        bool IsDirty { get; }
    }
}
