using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.ParameterAccess;

namespace SydaRio.DtmManager.Parameter
{
    /// <summary>
    /// Access to the parameters and groups of a model or of one of its groups.
    /// </summary>
    public interface IParameterModel
    {
        IParameterAccess ParameterAccess { get; }

        IGroupAccess GroupAccess { get; }
    }
}
