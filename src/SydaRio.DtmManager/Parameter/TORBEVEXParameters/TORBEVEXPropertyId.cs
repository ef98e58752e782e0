using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.TORBEVEXParameters
{
    /// <summary>
    /// Property ids of the product: the value and enable ids of <see cref="ParameterPropertyId"/> under the names the
    /// UI connectors use, and the fields of an <see cref="AuthedAddressOfflineParameter"/>.
    /// </summary>
    public enum TORBEVEXPropertyId
    {
        ValuePropertyId = ParameterPropertyId.Value,

        /// <summary>True while the parameter may be edited.</summary>
        Enable = ParameterPropertyId.Enable,

        IpAddressPropertyId = 100,
        EnableSubnetPropertyId = 101,
        SubnetMaskPropertyId = 102,
        EnableFtpPropertyId = 103,
        EnableHttpPropertyId = 104,
        EnableSnmpPropertyId = 105,
        EnableEipPropertyId = 106
    }
}
