/*
 * Exposes security settings to a configuration UI as serialized XML view data. The model's general
 * group holds four service switches (Ftp, Snmp, Http, Eip) and an AccessControl switch, and a
 * separate group holds the list of authorized addresses. The constructor creates the switches,
 * initializes the model and adds reference rules so that a switch change calls
 * UpdateAuthedAddresses, which rebuilds the address list control and pushes it through the UI
 * update service. TriggerAction applies an enforce or unlock preset, and the address methods take
 * AuthedAddressesInfo XML to add, remove or overwrite entries by tag.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using DataTypes;
    using ConfigurationDataTypes;
    using Interop.Interfaces;
    using SydaRio.DtmManager.Parameter;
    using SydaRio.DtmManager.Parameter.ParameterAccess;
    using SydaRio.DtmManager.Parameter.Rules;
    using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
    using SydaRio.DtmManager.Parameter.Types;
    using ConfigurationModel.ParameterModel.GeneralSettings.SecuritySettings;
    using ConfigurationModel.Utilities;
    using UiModelHandler;
    using UtilityLib;
    using UtilityLib.XmlEntities.FdtControls;
    using static Resources.Constants.Constants.NlsKeyConstants;

    /// <summary>
    /// <para>Title : Security User Interface connector </para>
    /// <para>Description : UI connector for the security settings.</para>
    /// </summary>
    public class SecurityUiConnector : BaseUiConnector, IActionHandler, IDynamicParamHandler
    {
        /// <summary>
        /// Holds the general group with the five switches and the authorized address group; the
        /// methods here work on their working copies.
        /// </summary>
        private readonly SecurityModel _securityModel;
        private readonly IUiUpdateService _uiUpdateService;
        /// <summary>
        /// Reads switch values and builds the address entry list for GetViewData.
        /// </summary>
        private readonly SecurityModelHandler _securityModelHandler;

        ///<summary>
        /// Initializes a new instance of the <see cref="SecurityUiConnector"/> class.
        ///</summary>
        ///<param name="securityModel">Security model reference</param>
        ///<param name="userRoleProvider">User privilege provider</param>
        ///<param name="uiUpdateService">Service to update UI</param>
        public SecurityUiConnector(SecurityModel securityModel, UserRoleProvider userRoleProvider, IUiUpdateService uiUpdateService)
            : base(securityModel, userRoleProvider)
        {
            _securityModel = securityModel;
            _uiUpdateService = uiUpdateService;
            // The fields are set before InitializeParameters because the rule handler it registers
            // uses _uiUpdateService.
            _securityModelHandler = new SecurityModelHandler(securityModel);
            InitializeParameters();
        }

        /// <summary>
        /// Parameter Details.
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        /// <returns>XmlString for ParameterData.</returns>
        public override string GetParameterDescription(string parameterId)
        {
            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);
            // Only the general group is searched, so this describes a switch and not an address
            // entry. The enabled flag comes from IsEnabled.
            return viewDataBuilder.GetViewData(_securityModel.GetGeneralGroupWorkingCopy().ParameterAccess.GetParameter(parameterId), IsEnabled());
        }

        /// <summary>
        /// Gets the view data for the Security General.
        /// </summary>
        /// <returns>String representation of view data</returns>
        public override string GetViewData()
        {
            // Passing true includes the authorized address list control in the returned view.
            return GetViewData(true);
        }

        /// <summary>
        /// Triggers the action for Security Configurator UI.
        /// </summary>
        /// <param name="parameterId">Name of the parameter.</param>
        /// <param name="actionId">The Id of the action.</param>
        public void TriggerAction(string parameterId, int actionId)
        {
            // Enforce turns every service off and access control on, which matches the defaults
            // set in InitializeParameters; unlock does the opposite. Each write goes through
            // ParameterProvider, so the reference rules can call UpdateAuthedAddresses along the
            // way.
            if (actionId == ButtonIdConstant.EnforceSecurity)
            {
                SetParameterValue("Ftp", 0);
                SetParameterValue("Snmp", 0);
                SetParameterValue("Http", 0);
                SetParameterValue("Eip", 0);
                SetParameterValue("AccessControl", 1);
            }
            else if (actionId == ButtonIdConstant.UnlockSecurity)
            {
                SetParameterValue("Ftp", 1);
                SetParameterValue("Snmp", 1);
                SetParameterValue("Http", 1);
                SetParameterValue("Eip", 1);
                SetParameterValue("AccessControl", 0);
            }

            // Any other actionId changes nothing but still sends a full refresh, address list
            // included.
            var returnData = GetViewData(true);
            _uiUpdateService.OnUpdateUi((int)UserAction.TriggerAction, returnData);
        }

        /// <summary>
        /// Adds all parameters.
        /// </summary>
        /// <param name="parameterInfoXml">Xml string containing Infromation</param>
        public void AddParameter(string parameterInfoXml)
        {
            // A null deserialization result skips the whole call, so no parameter is added.
            var currentAuthedAddressInfo = (AuthedAddressesInfo)FxmXmlSerializer.Deserialize(typeof(AuthedAddressesInfo), parameterInfoXml);
            if (currentAuthedAddressInfo != null)
            {
                // Rules use Default flags only for the duration of the additions, and the final
                // EnableRules call restores RaiseEvents.
                _securityModel.EnableRules(EnableRulesFlags.Default);
                foreach (var authedAddress in currentAuthedAddressInfo.AuthedAddresses)
                {
                    // Only EnableSubnet is converted to bool here; the four service flags are
                    // passed through as they come from the XML.
                    var addedParameter = _securityModel.AddAuthedAddressParameter(authedAddress.Tag, authedAddress.IpAddress, Convert.ToBoolean(authedAddress.EnableSubnet), authedAddress.SubnetMask, authedAddress.EnableFtp, authedAddress.EnableHttp, authedAddress.EnableSnmp, authedAddress.EnableEip);
                    _securityModel.GetAuthedAddressGroupWorkingCopy().AddParameter(addedParameter, true);
                }

                _securityModel.EnableRules(EnableRulesFlags.RaiseEvents);
            }
        }

        /// <summary>
        /// Deletes all parameters.
        /// </summary>
        /// <param name="parameterInfoXml">Xml sting of containing Authed Addresses Information</param>
        public void DeleteParameter(string parameterInfoXml)
        {
            // Entries are removed by tag, and a null deserialization result removes nothing. The
            // rule flags are not touched here.
            var currentAuthedAddressInfo = (AuthedAddressesInfo)FxmXmlSerializer.Deserialize(typeof(AuthedAddressesInfo), parameterInfoXml);
            if (currentAuthedAddressInfo != null)
            {
                foreach (var authedAddress in currentAuthedAddressInfo.AuthedAddresses)
                {
                    _securityModel.GetAuthedAddressGroupWorkingCopy().RemoveParameter(authedAddress.Tag);
                }
            }
        }

        /// <summary>
        /// Sets the engineering value.
        /// </summary>
        /// <param name="parameterId">Id of the Parameter</param>
        /// <param name="value">Value of the parameter</param>
        public override void SetEngineeringValue(string parameterId, string value)
        {
            // For the address list the value is the XML of an AuthedAddressesInfo rather than a
            // single value. Each entry's Tag locates an existing address parameter, whose seven
            // properties are then overwritten. Entries absent from the XML keep their values.
            if (string.Equals(parameterId, "AuthedAddressList"))
            {
                var authAddressInfo = (AuthedAddressesInfo)FxmXmlSerializer.Deserialize(typeof(AuthedAddressesInfo), value);
                if (authAddressInfo != null)
                {
                    foreach (var authedAddress in authAddressInfo.AuthedAddresses)
                    {
                        var authedAddressParameter = _securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess.GetParameter(authedAddress.Tag);
                        ParameterProvider.Instance.SetProperty(ref authedAddressParameter, (ushort)TORBEVEXPropertyId.IpAddressPropertyId, authedAddress.IpAddress);
                        ParameterProvider.Instance.SetProperty(ref authedAddressParameter, (ushort)TORBEVEXPropertyId.EnableSubnetPropertyId, Convert.ToBoolean(authedAddress.EnableSubnet));
                        ParameterProvider.Instance.SetProperty(ref authedAddressParameter, (ushort)TORBEVEXPropertyId.SubnetMaskPropertyId, authedAddress.SubnetMask);
                        ParameterProvider.Instance.SetProperty(ref authedAddressParameter, (ushort)TORBEVEXPropertyId.EnableFtpPropertyId, authedAddress.EnableFtp);
                        ParameterProvider.Instance.SetProperty(ref authedAddressParameter, (ushort)TORBEVEXPropertyId.EnableHttpPropertyId, authedAddress.EnableHttp);
                        ParameterProvider.Instance.SetProperty(ref authedAddressParameter, (ushort)TORBEVEXPropertyId.EnableSnmpPropertyId, authedAddress.EnableSnmp);
                        ParameterProvider.Instance.SetProperty(ref authedAddressParameter, (ushort)TORBEVEXPropertyId.EnableEipPropertyId, authedAddress.EnableEip);
                    }
                }
            }
            else
            {
                // Any other id is treated as a parameter in the general group and is set from the
                // raw string through SetValue.
                IParameter parameter = _securityModel.GetGeneralGroupWorkingCopy().ParameterAccess.GetParameter(parameterId);
                ParameterProvider.Instance.SetValue(ref parameter, value);
            }
        }

        /// <summary>
        /// Wraps the initialization of the <see cref="SecurityModel"/>.
        /// </summary>
        private void Initialize()
        {
            // Called once from InitializeParameters, after all switches are added and before the
            // rules are registered.
            _securityModel.Initialize();
        }

        ///<summary>
        /// Initialized Parameters in model.
        ///</summary>
        private void InitializeParameters()
        {
            List<EnumerationEntry> enumerationEntries;
            EnumerationEntry initialEnumerationEntry;
            EnumerationOfflineParameter enumerationOfflineParameter;

            // Service Configuration
            {
                // Each switch gets its own entry list, with 0 for disabled and 1 for enabled.
                // Index 0 makes Ftp start disabled, and the next three blocks do the same for
                // Snmp, Http and Eip.
                enumerationEntries = new List<EnumerationEntry>() { new EnumerationEntry(0, T("CONFIG_SECURITY_DISABLED")), new EnumerationEntry(1, T("CONFIG_SECURITY_ENABLED")) };
                initialEnumerationEntry = enumerationEntries[0];
                enumerationOfflineParameter = _securityModel.AddEnumParameter("Ftp", T("CONFIG_SECURITY_FTP"), enumerationEntries, initialEnumerationEntry, C(string.Empty));
                _securityModel.GetGeneralGroupWorkingCopy().AddParameter(enumerationOfflineParameter);
            }

            {
                enumerationEntries = new List<EnumerationEntry>() { new EnumerationEntry(0, T("CONFIG_SECURITY_DISABLED")), new EnumerationEntry(1, T("CONFIG_SECURITY_ENABLED")) };
                initialEnumerationEntry = enumerationEntries[0];
                enumerationOfflineParameter = _securityModel.AddEnumParameter("Snmp", T("CONFIG_SECURITY_SNMP"), enumerationEntries, initialEnumerationEntry, C(string.Empty));
                _securityModel.GetGeneralGroupWorkingCopy().AddParameter(enumerationOfflineParameter);
            }

            {
                enumerationEntries = new List<EnumerationEntry>() { new EnumerationEntry(0, T("CONFIG_SECURITY_DISABLED")), new EnumerationEntry(1, T("CONFIG_SECURITY_ENABLED")) };
                initialEnumerationEntry = enumerationEntries[0];
                enumerationOfflineParameter = _securityModel.AddEnumParameter("Http", T("CONFIG_SECURITY_HTTP"), enumerationEntries, initialEnumerationEntry, C(string.Empty));
                _securityModel.GetGeneralGroupWorkingCopy().AddParameter(enumerationOfflineParameter);
            }

            {
                enumerationEntries = new List<EnumerationEntry>() { new EnumerationEntry(0, T("CONFIG_SECURITY_DISABLED")), new EnumerationEntry(1, T("CONFIG_SECURITY_ENABLED")) };
                initialEnumerationEntry = enumerationEntries[0];
                enumerationOfflineParameter = _securityModel.AddEnumParameter("Eip", T("CONFIG_SECURITY_EIP"), enumerationEntries, initialEnumerationEntry, C(string.Empty));
                _securityModel.GetGeneralGroupWorkingCopy().AddParameter(enumerationOfflineParameter);
            }

            {
                enumerationEntries = new List<EnumerationEntry>() { new EnumerationEntry(0, T("CONFIG_SECURITY_DISABLED")), new EnumerationEntry(1, T("CONFIG_SECURITY_ENABLED")) };
                // Index 1 makes AccessControl start enabled, so the defaults equal the
                // EnforceSecurity preset: all services off and access control on.
                initialEnumerationEntry = enumerationEntries[1];
                enumerationOfflineParameter = _securityModel.AddEnumParameter("AccessControl", T("CONFIG_SECURITY_ACCESS_CONTROL"), enumerationEntries, initialEnumerationEntry, C(string.Empty));
                _securityModel.GetGeneralGroupWorkingCopy().AddParameter(enumerationOfflineParameter);
            }

            Initialize();
            // All five rules, including the one from AccessControl to itself, target
            // AccessControl's value, so a change to any switch calls UpdateAuthedAddresses. The
            // handler never writes that target; it only rebuilds the list view.
            _securityModel.AddParameterReferenceRule("Ftp", (ushort)TORBEVEXPropertyId.ValuePropertyId, "AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId, UpdateAuthedAddresses);
            _securityModel.AddParameterReferenceRule("Snmp", (ushort)TORBEVEXPropertyId.ValuePropertyId, "AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId, UpdateAuthedAddresses);
            _securityModel.AddParameterReferenceRule("Http", (ushort)TORBEVEXPropertyId.ValuePropertyId, "AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId, UpdateAuthedAddresses);
            _securityModel.AddParameterReferenceRule("Eip", (ushort)TORBEVEXPropertyId.ValuePropertyId, "AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId, UpdateAuthedAddresses);
            _securityModel.AddParameterReferenceRule("AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId, "AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId, UpdateAuthedAddresses);
            _securityModel.EnableRules(EnableRulesFlags.RaiseEvents);
        }

        // Enables the actual controls
        private void UpdateAuthedAddresses(PropertyChangedInfo propertyChangedInfo, IList<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            // Validation is off while access control is 0 (the list is read-only), whichever
            // switch changed.
            bool errorOverride = true;
            // This is the switch whose change fired the rule, which may differ from the target.
            IParameter referredParameter = propertyChangedInfo.Parameter;

            // Only a change of AccessControl itself can clear errorOverride here; a change of
            // another switch relies on the ReadOnly flag built below.
            if (referredParameter.Id.Equals("AccessControl"))
            {
                EnumerationOfflineParameter valueEnumParam = referredParameter as EnumerationOfflineParameter;
                var accessControlValue = valueEnumParam.Value;
                if (accessControlValue == 0)
                {
                    // Don't check error while AccessControl is disable
                    errorOverride = false;
                }
            }

            // This info object is new. Unlike in GetViewData, its AuthedAddresses and
            // UpdateAuthedAddressList are never set, so this update carries the flags, the
            // read-only state and the error, but no address entries.
            var authedAddressesInfo = new AuthedAddressesInfo();

            // Each switch maps its value to a flag, 1 to true and 0 to false. AccessControl is
            // inverted, so a value of 1 gives ReadOnly false and an editable list. Ids matching
            // none of the five are ignored.
            foreach (var parameter in referencingParameters)
            {
                if (parameter.Id == "Ftp")
                {
                    authedAddressesInfo.EnableFtpService = Convert.ToBoolean(parameter.GetProperty<int>((ushort)TORBEVEXPropertyId.ValuePropertyId));
                }
                else if (parameter.Id == "Snmp")
                {
                    authedAddressesInfo.EnableSnmpService = Convert.ToBoolean(parameter.GetProperty<int>((ushort)TORBEVEXPropertyId.ValuePropertyId));
                }
                else if (parameter.Id == "Http")
                {
                    authedAddressesInfo.EnableHttpService = Convert.ToBoolean(parameter.GetProperty<int>((ushort)TORBEVEXPropertyId.ValuePropertyId));
                }
                else if (parameter.Id == "Eip")
                {
                    authedAddressesInfo.EnableEipService = Convert.ToBoolean(parameter.GetProperty<int>((ushort)TORBEVEXPropertyId.ValuePropertyId));
                }
                else if (parameter.Id == "AccessControl")
                {
                    authedAddressesInfo.ReadOnly = !Convert.ToBoolean(parameter.GetProperty<int>((ushort)TORBEVEXPropertyId.ValuePropertyId));
                }
            }

            if (errorOverride && !authedAddressesInfo.ReadOnly)
            {
                authedAddressesInfo.ErrorMessage = GetErrorMessageOfAuthedAddressList();
            }
            else
            {
                authedAddressesInfo.ErrorMessage = string.Empty;
            }

            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);
            // The control is editable only when the user may edit and the list is not read-only.
            // The error is a key that is translated through GetNlsString only when it is not
            // empty.
            var returnData = viewDataBuilder.GetViewData(
                  "AuthedAddressList",
                  FxmXmlSerializer.Serialize(authedAddressesInfo),
                  _securityModel.GetAuthedAddressGroupWorkingCopy().IsDirty,
                  IsEnabled() && !authedAddressesInfo.ReadOnly,
                  "AccessControl",
                  string.IsNullOrEmpty(authedAddressesInfo.ErrorMessage) ? string.Empty : LanguageProxy.LanguageSupport.GetNlsString(authedAddressesInfo.ErrorMessage));
            // Unlike TriggerAction, this push carries only the address list control data.
            _uiUpdateService.OnUpdateUi((int)UserAction.UpdateAuthedAddressParameters, returnData);
        }

        // Sets the value of parameter to the model.
        private void SetParameterValue(string parameterId, object value)
        {
            // Switch values are always written to the value property.
            SetParameterProperty(parameterId, (ushort)TORBEVEXPropertyId.ValuePropertyId, value);
        }

        // Sets the value of parameter to the model.
        private void SetParameterProperty(string parameterId, ushort propertyId, object value)
        {
            IParameter parameter = _securityModel.GetGeneralGroupWorkingCopy().ParameterAccess.GetParameter(parameterId);
            // A null lookup result is skipped and nothing is written.
            if (parameter != null)
            {
                ParameterProvider.Instance.SetProperty(ref parameter, propertyId, value);
            }
        }

        // Gets view data
        private string GetViewData(bool getAuthedAddressInfo)
        {
            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);
            var parameterList = GetGeneralParameters();
            // The general group's parameters become the view's controls, with editability taken
            // from IsEnabled.
            ViewDataInfo viewDataInfo = viewDataBuilder.CreateViewData(parameterList, IsEnabled());

            // Flags are read back from the model through the handler, so they show the values
            // after any preset applied in TriggerAction.
            AuthedAddressesInfo authedAddressesInfo = new AuthedAddressesInfo()
            {
                EnableFtpService = Convert.ToBoolean(_securityModelHandler.GetParameterProperty("Ftp", (ushort)TORBEVEXPropertyId.ValuePropertyId)),
                EnableSnmpService = Convert.ToBoolean(_securityModelHandler.GetParameterProperty("Snmp", (ushort)TORBEVEXPropertyId.ValuePropertyId)),
                EnableHttpService = Convert.ToBoolean(_securityModelHandler.GetParameterProperty("Http", (ushort)TORBEVEXPropertyId.ValuePropertyId)),
                EnableEipService = Convert.ToBoolean(_securityModelHandler.GetParameterProperty("Eip", (ushort)TORBEVEXPropertyId.ValuePropertyId)),
                ReadOnly = !Convert.ToBoolean(_securityModelHandler.GetParameterProperty("AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId)),
                ErrorMessage = string.Empty
            };

            // AccessControl is read a second time, and the list is validated only while it is on,
            // the same condition UpdateAuthedAddresses applies.
            bool accessControl = Convert.ToBoolean(_securityModelHandler.GetParameterProperty("AccessControl", (ushort)TORBEVEXPropertyId.ValuePropertyId));
            if (accessControl)
            {
                authedAddressesInfo.ErrorMessage = GetErrorMessageOfAuthedAddressList();
            }
            else
            {
                // Don't check error while AccessControl is disable
                authedAddressesInfo.ErrorMessage = string.Empty;
            }

            // Tells the UI whether this view carries the address list; when it is false, no list
            // control is added.
            authedAddressesInfo.UpdateAuthedAddressList = getAuthedAddressInfo;
            if (getAuthedAddressInfo)
            {
                // Entries come from the address group's working copy and are serialized into one
                // control together with the flags and the error.
                authedAddressesInfo.AuthedAddresses = _securityModelHandler.GetAuthedAddressInfo(_securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess);
                string authedAddressInfoString = FxmXmlSerializer.Serialize(authedAddressesInfo);
                ControlDataInfo controlDataIp = viewDataBuilder.CreateControlData(
                    "AuthedAddressList",
                    authedAddressInfoString,
                    _securityModel.GetAuthedAddressGroupWorkingCopy().IsDirty,
                    IsEnabled() && !authedAddressesInfo.ReadOnly,
                    "AuthedAddressList",
                    string.IsNullOrEmpty(authedAddressesInfo.ErrorMessage) ? string.Empty : LanguageProxy.LanguageSupport.GetNlsString(authedAddressesInfo.ErrorMessage));

                viewDataInfo.ControlData.Add(controlDataIp);
            }

            // The whole view, switches plus the optional list control, is returned as one XML
            // string.
            return FxmXmlSerializer.Serialize(viewDataInfo);
        }

        // Gets error message of Authed Address List
        private string GetErrorMessageOfAuthedAddressList()
        {
            // Check validation error of each authed address.
            foreach (IParameter parameter in _securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess.AllParameters)
            {
                var currentParameter = parameter as AuthedAddressOfflineParameter;
                if (currentParameter != null)
                {
                    // The first entry with a ValidationError wins, and its token is returned
                    // untranslated; callers translate it with GetNlsString.
                    if (currentParameter.ValidationError != null)
                    {
                        return currentParameter.ValidationError.Token;
                    }
                }
            }

            // Check Ip Address unique.
            foreach (IParameter param in _securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess.AllParameters)
            {
                var lhsCurrentAuthedAddress = param as AuthedAddressOfflineParameter;
                foreach (IParameter tempParam in _securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess.AllParameters)
                {
                    var rhsCurrentAuthedAddress = tempParam as AuthedAddressOfflineParameter;
                    // Every ordered pair is compared, and an entry is skipped against itself by
                    // Id. So n entries cost about n squared comparisons, and a single entry never
                    // conflicts.
                    if (lhsCurrentAuthedAddress.Id != rhsCurrentAuthedAddress.Id)
                    {
                        if (lhsCurrentAuthedAddress.IpAddress == rhsCurrentAuthedAddress.IpAddress)
                        {
                            return "ERR_IPADDRESSUNICITY_NOTUNIQUE";
                        }
                    }
                }
            }

            // Check whether both Ip Address and subnet mask combination are unique.
            foreach (IParameter param in _securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess.AllParameters)
            {
                var lhsCurrentAuthedAddress = param as AuthedAddressOfflineParameter;
                foreach (IParameter tempParam in _securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess.AllParameters)
                {
                    var rhsCurrentAuthedAddress = tempParam as AuthedAddressOfflineParameter;

                    if (lhsCurrentAuthedAddress.Id != rhsCurrentAuthedAddress.Id)
                    {
                        if (lhsCurrentAuthedAddress.Subnet && rhsCurrentAuthedAddress.Subnet)
                        {
                            if (lhsCurrentAuthedAddress.SubnetMask.Equals(rhsCurrentAuthedAddress.SubnetMask))
                            {
                                // Both addresses and the left mask are parsed with IPAddress.Parse
                                // and passed to IsInSameSubnet. A true result reports the same
                                // token as a duplicate address.
                                if (IPAddress.Parse(lhsCurrentAuthedAddress.IpAddress).IsInSameSubnet(IPAddress.Parse(rhsCurrentAuthedAddress.IpAddress), IPAddress.Parse(lhsCurrentAuthedAddress.SubnetMask)))
                                {
                                    return "ERR_IPADDRESSUNICITY_NOTUNIQUE";
                                }
                            }
                        }
                    }
                }
            }

            // An empty group, or one with no conflicts, yields an empty string, which callers
            // treat as no error.
            return string.Empty;
        }

        // Gets all parameters of General Model.
        private IEnumerable<IParameter> GetGeneralParameters()
        {
            return _securityModel.GetGeneralGroupWorkingCopy().ParameterAccess.AllParameters;
        }
    }
}
