/*
 * Reads SNMP settings from the working copy of an SnmpModel and gathers them into one
 * SnmpParameters object. Each value is fetched by parameter id through ParameterProvider, which
 * reads the parameter's Value property. Text settings pass through Convert.ToString, and the two
 * enable settings are turned into booleans.
 */
using System;
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SnmpSettings;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UiModelHandler
{
    /// <summary>
    /// Snmp model handler.
    /// </summary>
    public class SnmpModelHandler
    {
        /// <summary>
        /// Every value read by this handler comes from this model's working copy.
        /// </summary>
        private readonly SnmpModel _snmpModel;

        public SnmpModelHandler(SnmpModel snmpModel)
        {
            _snmpModel = snmpModel;
        }

        /// <summary>
        /// Get Snmp parameter values.
        /// </summary>
        /// <returns>SnmpParameters object.</returns>
        public SnmpParameters GetSnmpParameters()
        {
            // An enable flag is true only when its value converts to exactly 1, so a stored 0 or 2
            // both give false. A null value becomes an empty string for text fields and 0, and
            // thus false, for flags.
            var snmpParameters = new SnmpParameters
            {
                IpAddressManager1 = Convert.ToString(GetParameterValue("IpAddressManager1")),
                IpAddressManager2 = Convert.ToString(GetParameterValue("IpAddressManager2")),
                SysLocation = Convert.ToString(GetParameterValue("Location")),
                SysContact = Convert.ToString(GetParameterValue("Contact")),
                EnableSnmpManager = Convert.ToUInt32(GetParameterValue("EnableSnmpManager")) == 1,
                GetCommunityName = Convert.ToString(GetParameterValue("CommunityGetNew")),
                SetCommunityName = Convert.ToString(GetParameterValue("CommunitySetNew")),
                TrapCommunityName = Convert.ToString(GetParameterValue("CommunityTrapNew")),
                EnableAuthFailureTrap = Convert.ToUInt32(GetParameterValue("EnableAuthFailureTrap")) == 1,
            };
            return snmpParameters;
        }

        private object GetParameterValue(string parameterId)
        {
            // The working copy is fetched again on each call, so every value reflects it at the
            // moment of reading.
            return ParameterProvider.Instance.GetProperty(_snmpModel.GetWorkingCopy().ParameterAccess, parameterId, (ushort)ParameterPropertyId.Value);
        }

        private string GetEnumParameterDisplayValue(string parameterId)
        {
            // Throws if the parameter is missing or is not an enumeration, because the cast result
            // is used without a null check.
            var snmpParameter = _snmpModel.GetWorkingCopy().ParameterAccess.GetParameter(parameterId)
                as EnumerationOfflineParameter;

            // A caption with an NLS token is translated; otherwise its constant text is used as it
            // stands.
            if (snmpParameter.SelectedEntry.Caption.Token != null)
                return LanguageProxy.LanguageSupport.GetNlsString(snmpParameter.SelectedEntry.Caption.Token);

            return snmpParameter.SelectedEntry.Caption.ConstantValue;
        }
    }
}
