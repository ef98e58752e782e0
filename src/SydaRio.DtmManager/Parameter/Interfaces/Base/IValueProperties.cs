namespace SydaRio.DtmManager.Parameter.Interfaces.Base
{
    /// <summary>
    /// The value of a parameter, untyped.
    /// </summary>
    public interface IValueProperties
    {
        object GetValue();
    }
}
