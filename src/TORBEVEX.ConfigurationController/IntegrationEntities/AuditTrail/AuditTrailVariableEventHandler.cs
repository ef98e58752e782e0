/*
 * Records parameter changes for an audit trail by comparing each model's working copy with its
 * source model, and later reports them to the controller's audit trail handler.
 * SaveModifiedVariableInformation walks the IP/DHCP, Ethernet I/O, slave device, SNMP, NTP and
 * security models and appends one pending entry per change to a shared list.
 * SignalAuditTrailEvents then forwards the pending entries and clears the list, and
 * DiscardAuditTrailEvents clears it without reporting. Ordinary parameters are compared one at a
 * time by their Value property, while authorised address entries are compared as whole records.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationController.IntegrationEntities.UiModelHandler;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.IpDhcpSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.NtpClientConfiguration;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SecuritySettings;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SnmpSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.AuditTrail
{
    public class AuditTrailVariableEventHandler
    {
        /// <summary>
        /// Property id used to read the same displayed value from both the source and the working
        /// copy, so the "from" and "to" texts are comparable.
        /// </summary>
        private const ushort ElementDisplayValueProperty = (ushort)ParameterPropertyId.Value;

        /// <summary>
        /// Pending entries. Each call to SaveModifiedVariableInformation appends to this list,
        /// which is emptied only by SignalAuditTrailEvents or DiscardAuditTrailEvents, so a second
        /// save without either call adds the same changes again.
        /// </summary>
        private readonly List<VariableEventInformation> _variableEventInformation;

        private readonly ConfigurationParameterModel _parameterModel;
        private readonly ConfigurationController _configurationController;

        public AuditTrailVariableEventHandler(ConfigurationController configurationController)
        {
            _configurationController = configurationController;
            _parameterModel = configurationController.ConfigurationModel;
            _variableEventInformation = new List<VariableEventInformation>();
        }

        /// <summary>
        /// ChangedFrom is read from the source models, so this has to run while the sources still
        /// hold the old values; entries are appended in the order the models are visited here.
        /// </summary>
        public void SaveModifiedVariableInformation()
        {
            var ipDhcpModel = _parameterModel.EipNetworkSettings.GetIpDhcpModel();
            HandleParameterModelVariableEvent(ipDhcpModel);

            var ethernetIoModel = _parameterModel.EipNetworkSettings.GetEthernetIoModel();
            HandleParameterModelVariableEvent(ethernetIoModel);

            foreach (var slaveDeviceModel in _parameterModel.TopologyConfiguration.SlaveDevices)
            {
                // Only one parameter per slave device is checked, whose id is the prefix plus the
                // I/O model id (for example, Id "7" gives "ParameterVariableName7"); a device
                // without that parameter is skipped.
                var parameterId = "ParameterVariableName" + slaveDeviceModel.IoModel.Id;
                var parameter =
                    slaveDeviceModel.IoModel.GetWorkingCopy().ParameterAccess.GetParameter(
                        parameterId);
                if (parameter != null && parameter.IsDirty)
                {
                    AddVariableEventInformation (slaveDeviceModel.IoModel.ParameterAccess,slaveDeviceModel.IoModel.GetWorkingCopy().ParameterAccess,parameterId);
                }
            }

            var snmpModel = _parameterModel.EipNetworkSettings.GetSnmpModel();
            HandleParameterModelVariableEvent(snmpModel);

            var ntpClientConfigurationModel = _parameterModel.EipNetworkSettings.GetNtpClientConfigurationModel();
            HandleParameterModelVariableEvent(ntpClientConfigurationModel);

            HandleSecurityPageVariableEvents();
        }

        /// <summary>
        /// Hands every pending entry to the audit trail handler and then raises a single signal for
        /// the whole batch. Nothing is signalled when the list is empty, and the list is cleared
        /// afterwards so the same changes are not reported twice.
        /// </summary>
        public void SignalAuditTrailEvents()
        {
            if (_variableEventInformation.Count == 0)
            {
                return;
            }
            foreach (var variableEvent in _variableEventInformation)
            {
                _configurationController.AuditTrailHandler.AddVariableEvent(variableEvent.VariableName, variableEvent.ChangedFrom, variableEvent.ChangedTo);
            } 
            _configurationController.AuditTrailHandler.SignalAuditTrailEvent();           
            _variableEventInformation.Clear(); 
        }

        public void DiscardAuditTrailEvents()
        {
            _variableEventInformation.Clear();
        }

        #region  Security Page Variable changes
        
        /// <summary>
        /// General security settings follow the same per-parameter path as the other models.
        /// Authorised addresses are matched by tag between the source group and the working copy,
        /// and each matched pair is compared as a formatted record.
        /// </summary>
        private void HandleSecurityPageVariableEvents()
        {
            var securityModel = _parameterModel.EipNetworkSettings.GetSecurityModel();

            var parameterGroup = securityModel.GroupAccess.GetGroup("SecurityGeneralGroup");
            var generalGroupChanges = securityModel.GetGeneralGroupWorkingCopy().ParameterAccess.AllParameters.Where(parameter => parameter.IsDirty).ToList();

            foreach (var parameter in generalGroupChanges)
            {
                AddVariableEventInformation(parameterGroup.ParameterAccess, securityModel.GetGeneralGroupWorkingCopy().ParameterAccess, parameter.Id);
            }

            var securityInfoCreator = new SecurityModelHandler(securityModel);
            var authedAddressList = securityModel.GroupAccess.GetGroup("AuthedAddressList");
            var sourceAuthedAddressList = securityInfoCreator.GetAuthedAddressInfo(authedAddressList.ParameterAccess);
            var copiedAuthedAddressList = securityInfoCreator.GetAuthedAddressInfo(securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess);

            // Ids from the source group, including unchanged ones, so that an entry missing from
            // the working copy is still visited and reported as deleted.
            var authedAddressIds = authedAddressList.ParameterIds;
            var parameterIds = securityModel.GetAuthedAddressGroupWorkingCopy().ParameterAccess.AllParameters.Where(parameter => parameter.IsDirty).Select(parameter => parameter.Id).ToList();

            // Every id in the source list is visited, even if unchanged, plus dirty ids from the
            // working copy, so added entries are covered. Each visited id whose entry changed
            // produces an event.
            var unionIds = authedAddressIds.Union(parameterIds).ToList();

            foreach (var id in unionIds)
            {
                // A null result means the entry does not exist on that side: absent in the source
                // means it was added, and absent in the working copy means it was deleted.
                var sourceAuthedAddress = sourceAuthedAddressList.FirstOrDefault(controlInfo => controlInfo.Tag == id);
                var copiedAuthedAddress = copiedAuthedAddressList.FirstOrDefault(controlInfo => controlInfo.Tag == id);
                AddAccessControlVariableEvent(sourceAuthedAddress, copiedAuthedAddress);
            }
        }

        /// <summary>
        /// The variable name is the source tag, or the copy's tag when there is no source entry.
        /// For a newly added entry, "from" keeps the "added" placeholder and "to" is the copy's
        /// formatted record.
        /// </summary>
        private void AddAccessControlVariableEvent(AuthedAddress sourceAuthedAddress, AuthedAddress copiedAuthedAddress)
        {
            var variable = sourceAuthedAddress != null ? sourceAuthedAddress.Tag : copiedAuthedAddress.Tag;
            var from = "Access control information is added";
            if (sourceAuthedAddress != null)
            {
                from = GenerateAccessControlString(sourceAuthedAddress);
            }
            var to = "Access control information is deleted";
            if (copiedAuthedAddress != null)
            {
                to = GenerateAccessControlString(copiedAuthedAddress);
            }
            // An entry left as it was is no change.
            if (from == to)
            {
                return;
            }
            _variableEventInformation.Add(new VariableEventInformation
            {
                VariableName = variable,
                ChangedFrom = from,
                ChangedTo = to
            });
        }

        /// <summary>
        /// Only these six fields take part in the comparison, so a difference in any other field of
        /// the entry produces no event. Boolean fields appear as their ToString text, for example
        /// "FTP Enabled: True".
        /// </summary>
        private string GenerateAccessControlString(AuthedAddress authedAddress)
        {
            var value = "IP Address: " + authedAddress.IpAddress
                        + " Subnet: " + authedAddress.EnableSubnet
                        + " Subnet Mask: " + authedAddress.SubnetMask
                        + " FTP Enabled: " + authedAddress.EnableFtp
                        + " HTTP Enabled: " + authedAddress.EnableHttp
                        + " SNMP Enabled: " + authedAddress.EnableSnmp;
            return value;
        }

        #endregion

        /// <summary>
        /// Pairs each dirty parameter in the model's working copy with the same id in the model's
        /// source.
        /// </summary>
        private void HandleParameterModelVariableEvent(BaseViewModel parameterModel)
        {
            var dirtyParameters = parameterModel.GetWorkingCopy().ParameterAccess.AllParameters.Where(parameter => parameter.IsDirty).ToList();
            foreach (var dirtyParameter in dirtyParameters)
            {
                AddVariableEventInformation(parameterModel.ParameterAccess, parameterModel.GetWorkingCopy().ParameterAccess, dirtyParameter.Id);
            }
        }

        /// <summary>
        /// Records an entry without comparing the two values, so a dirty parameter whose value
        /// equals the source value still produces an event.
        /// </summary>
        private void AddVariableEventInformation(SydaRio.DtmManager.Parameter.ParameterAccess.IParameterAccess sourceParameterAccess,SydaRio.DtmManager.Parameter.ParameterAccess.IParameterAccess workingCopyParameterAccess, string parameterId)
        {
            var changedTo = ParameterProvider.Instance.GetProperty(workingCopyParameterAccess, parameterId, ElementDisplayValueProperty).ToString();
            var changeFrom = ParameterProvider.Instance.GetProperty(sourceParameterAccess, parameterId, ElementDisplayValueProperty).ToString();
            _variableEventInformation.Add(new VariableEventInformation
            {
                VariableName = parameterId,
                ChangedFrom = changeFrom,
                ChangedTo = changedTo
            });
        }
    }
}
