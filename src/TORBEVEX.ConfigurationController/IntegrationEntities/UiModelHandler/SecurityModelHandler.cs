/*
 * Builds the data for the security settings page from the security model's parameter groups. The
 * service enable flags and the access-control switch are read from the general group's working
 * copy. The address entries are read from the authed-address group's working copy.
 * GetAuthedAddressInfo turns each address parameter into an AuthedAddress row for a BindingList.
 */
using System.ComponentModel;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SecuritySettings;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UiModelHandler
{
    public class SecurityModelHandler
    {
        private readonly SecurityModel _securityModel;

        public SecurityModelHandler(SecurityModel securityModel)
        {
            _securityModel = securityModel;
        }

        /// <summary>
        /// Reads any property of a parameter, selected by ParameterPropertyId, from the general
        /// group's working copy only; address parameters are not reachable through this method.
        /// </summary>
        public object GetParameterProperty(string parameterId, ushort propertyId)
        {
            return
                ParameterProvider.Instance.GetProperty(_securityModel.GetGeneralGroupWorkingCopy().ParameterAccess,
                    parameterId, propertyId);
        }

        public AuthedAddressesInfo GetSecurityPageInformation()
        {
            AuthedAddressesInfo authedAddressesInfo = new AuthedAddressesInfo
            {
                EnableFtpService = System.Convert.ToBoolean(GetParameterProperty("Ftp", (ushort)ParameterPropertyId.Value)),
                EnableSnmpService = System.Convert.ToBoolean(GetParameterProperty("Snmp", (ushort)ParameterPropertyId.Value)),
                EnableHttpService = System.Convert.ToBoolean(GetParameterProperty("Http", (ushort)ParameterPropertyId.Value)),
                EnableEipService = System.Convert.ToBoolean(GetParameterProperty("Eip", (ushort)ParameterPropertyId.Value)),
                ReadOnly = !System.Convert.ToBoolean(GetParameterProperty("AccessControl", (ushort)ParameterPropertyId.Value)),
                AuthedAddresses =
                    GetAuthedAddressInfo(_securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess)
            };

            return authedAddressesInfo;
        }

        public BindingList<AuthedAddress> GetAuthedAddressInfo(
            SydaRio.DtmManager.Parameter.ParameterAccess.IParameterAccess authedAddressGroupParameterAccess)
        {
            BindingList<AuthedAddress> authedAddressList = new BindingList<AuthedAddress>();

            foreach (var parameter in authedAddressGroupParameterAccess.AllParameters)
            {
                // Parameters of any other type in the group give null here and are skipped.
                var authedAddressOfflineParameter = parameter as
                    SydaRio.DtmManager.Parameter.TORBEVEXParameters.AuthedAddressOfflineParameter;

                if (authedAddressOfflineParameter != null)
                {
                    AuthedAddress authedAddress = new AuthedAddress

                    {
                        Tag = authedAddressOfflineParameter.Id,
                        IpAddress = authedAddressOfflineParameter.IpAddress,
                        EnableSubnet = authedAddressOfflineParameter.Subnet ? SubnetState.Enabled : SubnetState.Disabled,
                        EnableFtp = authedAddressOfflineParameter.Ftp,
                        EnableHttp = authedAddressOfflineParameter.Http,
                        EnableSnmp = authedAddressOfflineParameter.Snmp,
                        EnableEip = authedAddressOfflineParameter.Eip
                    };

                    // The mask is kept only when the subnet is enabled. A disabled entry shows an
                    // empty mask, whatever the parameter stores.
                    if (authedAddressOfflineParameter.Subnet)
                    {
                        authedAddress.SubnetMask = authedAddressOfflineParameter.SubnetMask;
                    }
                    else
                    {
                        authedAddress.SubnetMask = string.Empty;
                    }

                    authedAddressList.Add(authedAddress);
                }
            }

            return authedAddressList;
        }
    }
}
