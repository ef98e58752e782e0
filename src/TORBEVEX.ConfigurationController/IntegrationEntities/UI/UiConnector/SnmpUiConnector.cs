/*
 * Defines the SNMP settings parameters on an SnmpModel and wires rules between them. The
 * constructor adds two manager IP addresses, location, contact, an enable flag, three community
 * strings and an authentication-failure trap flag. It then initializes the model, attaches the
 * rules and switches rule processing on. The enable flag controls whether location and contact are
 * read-only, and the two manager addresses are validated against each other. Both callbacks ask
 * the UI update service to refresh the SNMP component.
 */
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Rules;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SnmpSettings;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.Interop.Interfaces;
using System;
using System.Collections.Generic;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    public class SnmpUiConnector : BaseUiConnector
    {
        /// <summary>
        /// Rules are triggered by a change to a parameter's Value property, and the reference rules
        /// write their target's ReadOnly property.
        /// </summary>
        private const ushort SourcePropertyId = (ushort)ParameterPropertyId.Value;
        private const ushort TargetPropertyId = (ushort)ParameterPropertyId.ReadOnly;

        private readonly SnmpModel _snmpModel;
        private readonly IUiUpdateService _uiUpdateService;

        public SnmpUiConnector(SnmpModel snmpModel, UserRoleProvider userRoleProvider, IUiUpdateService uiUpdateService) : base(snmpModel, userRoleProvider)
        {
            _snmpModel = snmpModel;
            _uiUpdateService = uiUpdateService;

            // Runs last so that both fields are set before any rule callback can use them.
            InitializeParameters();
        }

        private void InitializeParameters()
        {
            var ipAddressManager1Parameter = _snmpModel.AddStringParameter("IpAddressManager1", T("CONFIG_SNMP_IP_MANAGER1"), "0.0.0.0", C(string.Empty), true);
            var ipAddressManager2Parameter = _snmpModel.AddStringParameter("IpAddressManager2", T("CONFIG_SNMP_IP_MANAGER2"), "0.0.0.0", C(string.Empty), true);
            var locationParameter = _snmpModel.AddStringParameter("Location", T("CONFIG_SNMP_LOCATION"), string.Empty, C(string.Empty), true);
            // Location and contact may be left empty and accept at most 32 characters.
            locationParameter.MinimumLength = 0;
            locationParameter.MaximumLength = 32;
            var contactParameter = _snmpModel.AddStringParameter("Contact", T("CONFIG_SNMP_CONTACT"), string.Empty, C(string.Empty), true);
            contactParameter.MinimumLength = 0;
            contactParameter.MaximumLength = 32;
            var enableSnmpManager = _snmpModel.AddIntParameter("EnableSnmpManager", T("CONFIG_SNMP_ENABLE"), 0, C(string.Empty), true);
            _snmpModel.AddStringParameter("CommunitySetNew", T("CONFIG_SNMP_COMMUNITY_SET"), "private", C(string.Empty), true);
            _snmpModel.AddStringParameter("CommunityGetNew", T("CONFIG_SNMP_COMMUNITY_GET"), "public", C(string.Empty), true);
            _snmpModel.AddStringParameter("CommunityTrapNew", T("CONFIG_SNMP_COMMUNITY_TRAP"), "alert", C(string.Empty), true);
            _snmpModel.AddIntParameter("EnableAuthFailureTrap", T("CONFIG_SNMP_ENABLE_TRAP"), 0, C(string.Empty), true);

            // Called after every parameter has been added and before rules that refer to their Ids
            // are attached.
            _snmpModel.Initialize();
            _snmpModel.AddParameterReferenceRule(enableSnmpManager.Id, SourcePropertyId, locationParameter.Id, TargetPropertyId, HandleSnmpManagerChanged);
            _snmpModel.AddParameterReferenceRule(enableSnmpManager.Id, SourcePropertyId, contactParameter.Id, TargetPropertyId, HandleSnmpManagerChanged);
            // The pair is registered in both directions, so editing either address re-checks it
            // against the other. The edited address arrives as propertyChangedInfo.Parameter and
            // the other one as targetParameter.
            _snmpModel.AddParameterPostValidation(ipAddressManager1Parameter.Id, SourcePropertyId, ipAddressManager2Parameter.Id, ValidateIpAddress, null);
            _snmpModel.AddParameterPostValidation(ipAddressManager2Parameter.Id, SourcePropertyId, ipAddressManager1Parameter.Id, ValidateIpAddress, null);
            _snmpModel.EnableRules(EnableRulesFlags.ReferenceRules | EnableRulesFlags.ValidationRules);
        }
        private void ValidateIpAddress(PropertyChangedInfo propertyChangedInfo, IList<IParameter> referencingParameters, IParameter targetParameter, object state)
        {
            var ipAddressManager1Param = propertyChangedInfo.Parameter as StringOfflineParameter;
            var ipAddressManager2Param = targetParameter as StringOfflineParameter;

            // If either parameter is not a string parameter, the check is skipped without any
            // change or UI refresh.
            if (ipAddressManager1Param == null || ipAddressManager2Param == null)
            {
                return;
            }

            if (ipAddressManager1Param.Value.StartsWith("127"))
            {
                ipAddressManager1Param.IsValid = false;
                ipAddressManager1Param.ValidationError = T("ERROR_LOOPBACK_IP");
                return;
            }
            else
            {
                ipAddressManager1Param.IsValid = true;
                ipAddressManager1Param.ValidationError = null;
            }

            if (string.Equals(ipAddressManager1Param.Value, ipAddressManager2Param.Value)
                && !string.Equals(ipAddressManager1Param.Value, "0.0.0.0"))
            {
                ipAddressManager1Param.IsValid = false;
                ipAddressManager1Param.ValidationError = T("CONFIG_SNMP_IP_VALIDATION");
                return;
            }
            else
            {
                ipAddressManager1Param.IsValid = true;
                ipAddressManager1Param.ValidationError = null;
            }

            // The edited address is valid at this point. The other address may still carry an
            // earlier duplicate error, so it is cleared here unless it is already valid or is
            // itself a loopback address.
            if (ipAddressManager2Param.IsValid || ipAddressManager2Param.Value.StartsWith("127"))
            {
                return;
            }

            ipAddressManager2Param.IsValid = true;
            ipAddressManager2Param.ValidationError = null;
            // The UI refresh happens only when the other address's error was actually cleared.
            _uiUpdateService.OnUpdateUi((short)UiComponentId.SnmpId, string.Empty);
        }

        /// <summary>
        /// Handle SNMP manager status changed
        /// </summary>
        /// <param name="propertyChangedInfo">property change information</param>
        /// <param name="referencingParameters">parameters that depend on this parameter</param>
        /// <param name="targetParameter">Target parameter to be updated</param>
        /// <param name="targetPropertyId">TargetProperty that will be updated</param>
        /// <param name="state"><see cref="ParameterReferenceRule"/> state parameter</param>
        private void HandleSnmpManagerChanged(PropertyChangedInfo propertyChangedInfo, IList<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            // The enable flag is an int parameter, and any nonzero value counts as enabled.
            IntOfflineParameter enableSnmpManager = propertyChangedInfo.Parameter as IntOfflineParameter;
            if (enableSnmpManager != null)
            {
                // A value of 1 makes the target editable (ReadOnly false), and 0 locks it
                // (ReadOnly true).
                targetParameter.SetProperty<bool>(TargetPropertyId, !Convert.ToBoolean(enableSnmpManager.Value));
            }

            // The refresh is requested even when the changed parameter is not an int parameter.
            _uiUpdateService.OnUpdateUi((short)UiComponentId.SnmpId, string.Empty);
        }
    }
}
