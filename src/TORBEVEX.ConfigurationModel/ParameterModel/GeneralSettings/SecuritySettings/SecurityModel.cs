using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using SydaRio.DtmManager.Parameter.Types;

namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SecuritySettings
{
    /// <summary>
    /// The security settings: the service switches in group "SecurityGeneralGroup" and the authorised addresses in
    /// group "AuthedAddressList". The security page's connector creates the switches and addresses.
    /// </summary>
    public class SecurityModel : BaseViewModel
    {
        private const string GeneralGroupId = "SecurityGeneralGroup";
        private const string AuthedAddressGroupId = "AuthedAddressList";

        public SecurityModel()
            : base("Security")
        {
        }

        public IParameterGroup GetGeneralGroupWorkingCopy()
        {
            return GetGroup(GeneralGroupId);
        }

        public IParameterGroup GetAuthedAddressGroupWorkingCopy()
        {
            return GetGroup(AuthedAddressGroupId);
        }

        /// <summary>A new authorised address with the id <paramref name="tag"/>; the caller adds it to the address group.</summary>
        public IParameter AddAuthedAddressParameter(string tag, string ipAddress, bool enableSubnet, string subnetMask, bool ftp, bool http, bool snmp, bool eip)
        {
            return new AuthedAddressOfflineParameter(tag)
            {
                IpAddress = ipAddress,
                Subnet = enableSubnet,
                SubnetMask = subnetMask,
                Ftp = ftp,
                Http = http,
                Snmp = snmp,
                Eip = eip
            };
        }

        /// <summary>Creates the two groups.</summary>
        internal void CreateGroups()
        {
            CreateGroup(GeneralGroupId, new ResourceToken(GeneralGroupId));
            CreateGroup(AuthedAddressGroupId, new ResourceToken(AuthedAddressGroupId));
        }
    }
}
