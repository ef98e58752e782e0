using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.TORBEVEXParameters
{
    /// <summary>
    /// Property ids under the names the CET handlers use.
    /// </summary>
    public enum PropertyId
    {
        /// <summary>The value; read as string it is the value's invariant text, and a string set is parsed into the value's type.</summary>
        ActualStringValueId = ParameterPropertyId.Value
    }
}
