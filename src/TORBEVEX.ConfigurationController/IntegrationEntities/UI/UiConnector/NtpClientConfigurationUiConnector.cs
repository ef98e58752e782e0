/*
 * Defines an on/off NTP switch, two server address strings and a polling period on the NTP client
 * configuration model, then ties the three settings to the switch through reference rules. When
 * the switch's value changes, HandleNtpChanged sets the Enable property of the target setting from
 * the switch and tells the UI update service that NTP changed. The model is initialized before the
 * rules are added, and rule events are enabled last.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    using System;
    using System.Collections.Generic;
    using Interop.Interfaces;
    using DataTypes;
    using SydaRio.DtmManager.Parameter;
    using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
    using SydaRio.DtmManager.Parameter.Types;
    using SydaRio.DtmManager.Parameter.Rules;
    using ConfigurationModel.ParameterModel.GeneralSettings.NtpClientConfiguration;
    using ConfigurationModel.Utilities;
    using UiModelHandler;

    /// <summary>
    /// <para>Title : Network Time Configuration User Interface</para>
    /// <para>Description : UI connector for the NtpClientConfiguration.</para>
    /// </summary>
    public class NtpClientConfigurationUiConnector : BaseUiConnector
    {
        // Model for the NTP client configuration.
        private readonly NtpClientConfigurationModel _ntpClientConfigurationModel;

        // Service to update UI
        private readonly IUiUpdateService _uiUpdateService;

        /// <summary>
        /// Initializes a new instance of the <see cref="NtpClientConfigurationUiConnector"/> class.
        /// </summary>
        /// <param name="ntpClientConfigurationModel">NTP client configuration model</param>
        /// <param name="userRoleProvider"> Used to check the edit privilege of user </param>
        /// <param name="uiUpdateService">Service to update UI</param>
        public NtpClientConfigurationUiConnector(NtpClientConfigurationModel ntpClientConfigurationModel, UserRoleProvider userRoleProvider, IUiUpdateService uiUpdateService)
            : base(ntpClientConfigurationModel, userRoleProvider)
        {
            // Both fields are set before InitializeParameters because the rule handler it
            // registers calls _uiUpdateService.
            _ntpClientConfigurationModel = ntpClientConfigurationModel;
            _uiUpdateService = uiUpdateService;
            InitializeParameters();
        }

        // Creates the parameters and adds to model
        private void InitializeParameters()
        {
            // NTP (Enable/Disable)
            List<EnumerationEntry> enumEntriesNtpSetting = new List<EnumerationEntry>()
                {
                    new EnumerationEntry(1, T("CONFIG_NTP_ENABLE")),
                    new EnumerationEntry(0, T("CONFIG_NTP_DISABLE"))
                };
            // Index 1 is the entry with value 0, so NTP starts disabled.
            EnumerationEntry initEnumValue = enumEntriesNtpSetting[1];
            var ntpSetVal = _ntpClientConfigurationModel.AddEnumParameter("NTPSetting", T("CONFIG_NTP_SETTING"), enumEntriesNtpSetting, initEnumValue, C(string.Empty));

            var primaryNtpSvrIpAddress = _ntpClientConfigurationModel.AddStringParameter("PrimaryNtpSvrIpAddress", T("CONFIG_PRIMARY_NTP_SERVER_IPADDRESS"), "0.0.0.0", C(string.Empty), false);
            var secondaryNtpSvrIpAddress = _ntpClientConfigurationModel.AddStringParameter("SecondaryNtpSvrIpAddress", T("CONFIG_SECONDARY_NTP_SERVER_IPADDRESS"), "0.0.0.0", C(string.Empty), false);

            // Polling Period
            var polledPeriod = _ntpClientConfigurationModel.AddIntParameter("PollingPeriod", T("CONFIG_POLLING_PERIOD"), 20, T("UNIT_SECONDS"), false);
            // The polling period defaults to 20 seconds and is limited to 1 through 3600 seconds,
            // which is at most one hour.
            int? minimum = 1;
            int? max = 3600;
            polledPeriod.MinimumValue = minimum;
            polledPeriod.MaximumValue = max;

            // Initialize runs after every parameter is added and before the rules, which refer to
            // the parameters by their Id.
            _ntpClientConfigurationModel.Initialize();

            // Add reference rule to enable or disable the NTP parameters based on the NTP setting.
            _ntpClientConfigurationModel.AddParameterReferenceRule(ntpSetVal.Id, (ushort)TORBEVEXPropertyId.ValuePropertyId, primaryNtpSvrIpAddress.Id, (ushort)TORBEVEXPropertyId.Enable, HandleNtpChanged);
            _ntpClientConfigurationModel.AddParameterReferenceRule(ntpSetVal.Id, (ushort)TORBEVEXPropertyId.ValuePropertyId, secondaryNtpSvrIpAddress.Id, (ushort)TORBEVEXPropertyId.Enable, HandleNtpChanged);
            _ntpClientConfigurationModel.AddParameterReferenceRule(ntpSetVal.Id, (ushort)TORBEVEXPropertyId.ValuePropertyId, polledPeriod.Id, (ushort)TORBEVEXPropertyId.Enable, HandleNtpChanged);

            // Rule events are switched on only after all three rules exist.
            _ntpClientConfigurationModel.EnableRules(EnableRulesFlags.RaiseEvents);
        }

        private void HandleNtpChanged(
            PropertyChangedInfo propertyChangedInfo,
            IList<IParameter> referencingParameters,
            IParameter targetParameter,
            ushort targetPropertyId,
            object state)
        {
            // This stays false unless an NTPSetting enumeration parameter is found, so a missing
            // or differently typed switch disables the target.
            var isEnabled = false;
            foreach (var parameter in referencingParameters)
            {
                if (parameter.Id != "NTPSetting")
                {
                    continue;
                }

                var enumerationEntryParameter = parameter as EnumerationOfflineParameter;

                if (enumerationEntryParameter != null)
                {
                    // Convert.ToBoolean maps the enum value 1 to true and 0 to false, so choosing
                    // CONFIG_NTP_ENABLE enables the target.
                    isEnabled = Convert.ToBoolean(enumerationEntryParameter.Value);
                }
            }

            IPropertyAccessor propertyAccessor = targetParameter;
            // Only the target handed to this call is changed; the other two settings are updated
            // through their own rules.
            propertyAccessor.SetProperty((ushort)TORBEVEXPropertyId.Enable, isEnabled);

            // The UI is notified on every call, with an empty string as data.
            _uiUpdateService.OnUpdateUi((int)UserAction.NtpChanged, string.Empty);
        }
    }
}
