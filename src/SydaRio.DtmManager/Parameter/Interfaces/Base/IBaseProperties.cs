namespace SydaRio.DtmManager.Parameter.Interfaces.Base
{
    /// <summary>
    /// Display flags every parameter has.
    /// </summary>
    public interface IBaseProperties
    {
        bool Visible { get; }
    }
}
