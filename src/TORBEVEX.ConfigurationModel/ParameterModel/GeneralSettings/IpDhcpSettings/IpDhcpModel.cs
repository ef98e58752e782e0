using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;

namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.IpDhcpSettings
{
    /// <summary>
    /// The IP settings and Ethernet services exchanged with the CET. The single-entry-point handler creates the
    /// parameters.
    /// </summary>
    public class IpDhcpModel : BaseViewModel
    {
        public IpDhcpModel()
            : base("IpDhcp")
        {
        }

        /// <summary>Adds a CET control parameter to the root with the given default, its value from Initialize on.</summary>
        public CetControlOfflineParameter AddCetControlParameter(string id, ResourceToken label, string defaultValue, ResourceToken unit, bool lockedForChange)
        {
            var parameter = Describe(new CetControlOfflineParameter(id), label, unit, true);
            parameter.DefaultValue = defaultValue;
            parameter.LockedForChange = lockedForChange;
            return AddParameter(parameter);
        }

        /// <summary>Parameter ids (each the id the CET uses).</summary>
        public static class Id
        {
            public const string FirmwareSaltPwd = "FirmwareSaltPwd";
            public const string ConnectionSignature = "ConnectionSignature";
            public const string DeviceName = "DeviceName";
            public const string SubnetMask = "SubnetMask";
            public const string GatewayAddress = "GatewayAddress";
            public const string DHCPEnabled = "DHCPEnabled";
            public const string EnableRSTP = "EnableRSTP";
            public const string EnablePRP = "EnablePRP";
            public const string RackId = "RackId";
            public const string SlotNumber = "SlotNumber";
            public const string ParameterRackIdentification = "ParameterRackIdentification";
            public const string ParameterRackNumber = "ParameterRackNumber";
            public const string DefaultNTPIPAddress1 = "DefaultNTPIPAddress1";
        }
    }
}
