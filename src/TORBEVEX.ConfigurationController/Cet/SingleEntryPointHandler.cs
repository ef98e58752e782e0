/*
 * Maps parameter exchange commands onto two parameter models, IP/DHCP and Ethernet I/O, plus a
 * task handler, and serializes the same data back to XML. InitializeParameters builds the
 * Ethernet-parameters and Ethernet-services groups, the task set, and the rack and NTP reference
 * rules, in that order. SetControlParameters deserializes incremental or global XML, writes the
 * values into the IP/DHCP working copy and the task handler, then calls ValidateModification.
 * ValidateModification ORs together modification flags from the dirty state and passes them to the
 * modification manager, whose callback commits or undoes both models. The getters read the same
 * working copy back; the incremental getter only emits groups that hold a dirty parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel;
using ModificationManagementModel = TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.IpDhcpSettings;
using TORBEVEX.GeneratedDataModel.CetDtmInformation;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Rules;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using SydaRio.DtmManager.Parameter.Types;

namespace TORBEVEX.ConfigurationController.Cet
{
    /// <summary>
    /// This class handle the incremental modification message from Control Expert.
    /// </summary>
    public class SingleEntryPointHandler : IncrementalModificationHandlerBase
    {
        /// <summary>
        /// Built over the same configuration model as the other models. It holds task creations,
        /// changes and pending deletions from the set commands until
        /// ProcessValidationModificationResult applies them through UpdateTaskRules.
        /// </summary>
        private readonly CetTaskHandler _taskHandler;
        /// <summary>
        /// Owns both command groups. Reads and writes go through its working copy, which
        /// ProcessValidationModificationResult later commits or undoes as a whole.
        /// </summary>
        private readonly IpDhcpModel _ipDhcpModel;
        /// <summary>
        /// Its task group feeds the task dirty check, and its rule switches and commits are driven
        /// from ProcessValidationModificationResult and UpdateTaskRules.
        /// </summary>
        private readonly ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings.EthernetIoModel _ethernetIoModel;
        /// <summary>
        /// May be null; it is only used through the null-conditional call after a successful
        /// validation.
        /// </summary>
        private readonly IUiUpdateService _uiUpdateService;
        private readonly ConfigurationController _configurationController;
        private readonly IDtmNotification _dtmNotification;

        public SingleEntryPointHandler(ConfigurationController configurationController, IUiUpdateService uiUpdateService, IDtmNotification dtmNotification)
        {
            _uiUpdateService = uiUpdateService;
            _dtmNotification = dtmNotification;
            _configurationController = configurationController;
            // Both models are looked up once here and cached. Every later read, write, commit and
            // undo in this class goes to these two instances.
            _ipDhcpModel = configurationController.ConfigurationModel.EipNetworkSettings.GetIpDhcpModel();
            _ethernetIoModel = configurationController.ConfigurationModel.EipNetworkSettings.GetEthernetIoModel();
            _taskHandler = new CetTaskHandler(configurationController.ConfigurationModel);
        }

        /// <summary>
        /// Get the Task Handler
        /// </summary>
        /// <returns>The task handler</returns>
        public CetTaskHandler GetTaskHandler()
        {
            return _taskHandler;
        }

        /// <summary>
        /// Initializes the parameters.
        /// </summary>
        public void InitializeParameters()
        {
            // The order is required. InitializeEthernetServices adds RackId and
            // DefaultNTPIPAddress1, which InitializeOtherParametersAndRules then fetches with
            // GetParameter to hang rules on. That last step also calls _ipDhcpModel.Initialize
            // once all groups and rules exist.
            InitializeEthernetParameters();
            InitializePlcTasks();
            InitializeEthernetServices();
            InitializeOtherParametersAndRules();
        }

        /// <summary>
        /// Handles the CET control parameters SEP command
        /// </summary>
        /// <param name="xmlControlParameter">The control parameter.</param>
        public void SetControlParameters(string xmlControlParameter)
        {
            // This is a plain substring test, so any text containing "ActionList", even inside a
            // parameter value, is routed to the incremental deserializer. Everything else is read
            // as a global CetControlParameters document.
            if (xmlControlParameter.Contains("ActionList"))
            {
                var incrementalInput = (CetControlParameterInput)FxmXmlSerializer.Deserialize(typeof(CetControlParameterInput), xmlControlParameter);

                SetIncrementalControlParameters(incrementalInput);
            }
            else
            {
                var cetControlParam = (CetControlParameters)FxmXmlSerializer.Deserialize(typeof(CetControlParameters), xmlControlParameter);

                SetGlobalControlParameters(cetControlParam);
            }

            // Runs after either path has written its values, so it judges purely from the dirty
            // flags and task handler state that those writes left behind.
            ValidateModification();
        }

        /// <summary>
        /// Handles the incremental control parameters SEP command.
        /// </summary>
        /// <param name="incrementalControlParameters">The incremental control parameters.</param>
        public void SetIncrementalControlParameters(CetControlParameterInput incrementalControlParameters)
        {
            // Actions are handled one by one in list order. Each action fetches its group from
            // ParameterGroups: Ethernet actions match on group id, and task actions match on the
            // group value equalling action.value.
            ActionList actionList = incrementalControlParameters.CetControlFrame.ActionList;
            ParameterGroups parameterGroups = incrementalControlParameters.CetControlFrame.ParameterGroups;

            foreach (var action in actionList.Action)
            {
                switch (action.id)
                {
                    case ActionID.Item1:
                        // When the message carries no EthernetParameters group, FirstOrDefault
                        // yields null and SetCetControlParameters returns at once, so the action
                        // is a no-op.
                        SetCetControlParameters(parameterGroups.ParameterGroup.FirstOrDefault(group => group.id == ParameterGroupID.EthernetParameters));
                        break;
                    case ActionID.Item2:
                        // Same lookup for the services group: a missing EthernetServices group
                        // results in no change.
                        SetCetControlParameters(parameterGroups.ParameterGroup.FirstOrDefault(group => group.id == ParameterGroupID.EthernetServices));
                        break;
                    case ActionID.Item3:
                        // Task actions branch on action.type. Create and Change share one lookup,
                        // while Delete only needs the task name carried in action.value.
                        switch (action.type)
                        {
                            case ActionType.Create:
                                // The value is copied to a local so the lambda below captures it.
                                // A missing matching group passes null to UpdateTask.
                                string actionValue = action.value;
                                _taskHandler.UpdateTask(parameterGroups.ParameterGroup.FirstOrDefault(group => group.value == actionValue));
                                break;
                            case ActionType.Change:
                                string newTaskName = action.value;
                                _taskHandler.UpdateTask(parameterGroups.ParameterGroup.FirstOrDefault(group => group.value == newTaskName));
                                break;
                            case ActionType.Delete:
                                // Only marks the task for deletion. The real DeleteTask call
                                // happens in UpdateTaskRules after a successful validation, and a
                                // non-empty DeletedTasks list is enough for ValidateModification
                                // to raise the task flags.
                                _taskHandler.PreDeleteTask(action.value);
                                break;
                            // Unknown action types are ignored without any log entry.
                            default:
                                break;
                        }
                        break;
                    // Unknown action ids are skipped the same way, so one bad action does not stop
                    // the rest of the list.
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Handles the global control parameters SEP command.
        /// </summary>
        /// <param name="globalControlParameters">The global control parameters.</param>
        public void SetGlobalControlParameters(CetControlParameters globalControlParameters)
        {
            // Ids are compared through their enum names as strings. Each Ethernet group is removed
            // from the caller's list once applied, so the list changes in place.
            ParameterGroup ethernetParameterGroup = globalControlParameters.ParameterGroup.FirstOrDefault(group => group.id.ToString() == ParameterGroupID.EthernetParameters.ToString());
            if (ethernetParameterGroup != null)
            {
                SetCetControlParameters(ethernetParameterGroup);
                globalControlParameters.ParameterGroup.Remove(ethernetParameterGroup);
            }

            ParameterGroup ethernetServices = globalControlParameters.ParameterGroup.FirstOrDefault(group => group.id.ToString() == ParameterGroupID.EthernetServices.ToString());
            if (ethernetServices != null)
            {
                SetCetControlParameters(ethernetServices);
                globalControlParameters.ParameterGroup.Remove(ethernetServices);
            }

            // Receives whatever is left after the two removals, meaning the task groups plus any
            // group whose id matched neither Ethernet constant.
            _taskHandler.SetAvailableTasks(globalControlParameters.ParameterGroup);
        }

        /// <summary>
        /// Gets the control parameters based on input xml string.
        /// </summary>
        /// <param name="xmlInParameter">The input xml string.</param>
        /// <returns>The control parameter out xml</returns>
        public string GetControlParameters(string xmlInParameter)
        {
            // IsIncrementalModification comes from the base class. An incremental request is
            // answered by the modification manager for the Cip source rather than built from the
            // working copy here.
            if (IsIncrementalModification(xmlInParameter))
            {
                return _configurationController.ModificationManager.GetIncrementalModificationData(ModificationManagementModel.IncrementalModificationSource.Cip);
            }

            var globalCetControlParameters = GetGlobalControlParameters();
            // Declares the xsi prefix plus a prefix named noNamespaceSchemaLocation bound to the
            // schema file name, and the serializer writes these onto the root element.
            var xns = new XmlSerializerNamespaces();
            xns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xns.Add("noNamespaceSchemaLocation", "CetControlParameter.xsd");

            return FxmXmlSerializer.Serialize(globalCetControlParameters, xns);
        }

        /// <summary>
        /// Gets the global control parameters.
        /// </summary>
        /// <returns>The global control parameters</returns>
        public CetControlParameters GetGlobalControlParameters()
        {
            // Output group order is fixed: Ethernet parameters, then Ethernet services, then every
            // task group the task handler reports.
            CetControlParameters globalControlParameters = new CetControlParameters();

            // Get Ethernet parameter group
            var ethernetParameter = GetCetControlParameters(0, CetControlOfflineParameter.GROUP_ID_ETHERNET_PARAMETERS);
            if (ethernetParameter != null)
            {
                // The enum value is parsed from the same string constant used to fetch the model
                // group. That constant must therefore equal a ParameterGroupID member name, or
                // Enum.Parse throws.
                ParameterGroup ethernetParamGroup = new ParameterGroup { id = (ParameterGroupID)Enum.Parse(typeof(ParameterGroupID), CetControlOfflineParameter.GROUP_ID_ETHERNET_PARAMETERS), Parameter = ethernetParameter };
                globalControlParameters.ParameterGroup.Add(ethernetParamGroup);
            }

            // Get Ethernet serivces
            var ethernetServices = GetCetControlParameters(0, CetControlOfflineParameter.GROUP_ID_ETHERNET_SERVICES);
            if (ethernetServices != null)
            {
                ParameterGroup ethernetServicesGroup = new ParameterGroup { id = (ParameterGroupID)Enum.Parse(typeof(ParameterGroupID), CetControlOfflineParameter.GROUP_ID_ETHERNET_SERVICES), Parameter = ethernetServices };
                globalControlParameters.ParameterGroup.Add(ethernetServicesGroup);
            }

            // Task groups come entirely from the task handler, not from the IP/DHCP model.
            var taskParameters = _taskHandler.GetAvailableTasks();
            globalControlParameters.ParameterGroup.AddRange(taskParameters);

            return globalControlParameters;
        }

        /// <summary>
        /// Gets the incremental control parameters.
        /// </summary>
        /// <returns>The incremental control xml</returns>
        public string GetIncrementalControlParameters()
        {
            // Each Ethernet group is emitted only if it holds a dirty parameter, and each emitted
            // group is paired with a Change action. With nothing dirty, the frame carries empty
            // lists apart from objectId.
            CetControlParameterOutput output = new CetControlParameterOutput();

            // Get Ethernet parameter group
            var ethernetParameter = GetCetControlParameters(CetControlOfflineParameter.INCREMENTAL_BUILD, CetControlOfflineParameter.GROUP_ID_ETHERNET_PARAMETERS);
            if (ethernetParameter != null)
            {
                // Here the group id is the Item1 member rather than the named EthernetParameters
                // member used by the global getter, while its action id is ActionID.Item1.
                ParameterGroup ethernetParamGroup = new ParameterGroup { id = ParameterGroupID.Item1, Parameter = ethernetParameter };
                output.CetControlFrame.ParameterGroups.ParameterGroup.Add(ethernetParamGroup);
                // The *Specified flags follow the XmlSerializer convention. Only id is written;
                // applyMode and value are left out of the action element.
                output.CetControlFrame.ActionList.Action.Add(new GeneratedDataModel.CetDtmInformation.Action
                {
                    applyMode = 0,
                    applyModeSpecified = false,
                    id = ActionID.Item1,
                    idSpecified = true,
                    type = ActionType.Change,
                    value = string.Empty,
                    valueSpecified = false
                });
            }

            // Get Ethernet serivces
            var ethernetService = GetCetControlParameters(CetControlOfflineParameter.INCREMENTAL_BUILD, CetControlOfflineParameter.GROUP_ID_ETHERNET_SERVICES);
            if (ethernetService != null)
            {
                // The services group goes out with group id Item3, but its action carries
                // ActionID.Item2, the same id SetIncrementalControlParameters maps to
                // EthernetServices.
                ParameterGroup ethernetServicesGroup = new ParameterGroup { id = ParameterGroupID.Item3, Parameter = ethernetService };
                output.CetControlFrame.ParameterGroups.ParameterGroup.Add(ethernetServicesGroup);
                output.CetControlFrame.ActionList.Action.Add(new GeneratedDataModel.CetDtmInformation.Action
                {
                    applyMode = 0,
                    applyModeSpecified = false,
                    id = ActionID.Item2,
                    idSpecified = true,
                    type = ActionType.Change,
                    value = string.Empty,
                    valueSpecified = false
                });
            }

            // Set whether or not any group was added, so even an empty action list names the
            // device object it belongs to.
            output.CetControlFrame.ActionList.objectId = _configurationController.DtmInformationHandler.GetDtmInfo().Id;

            XmlSerializerNamespaces xns = new XmlSerializerNamespaces();
            xns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // Same namespace setup as the global getter, but it points at the incremental output
            // schema name.
            xns.Add("noNamespaceSchemaLocation", "CetControlParameterOutputIncModif.xsd");

            return FxmXmlSerializer.Serialize(output, xns);
        }

        /// <summary>
        /// Gets the current task.
        /// </summary>
        /// <returns>The current task.</returns>
        public PlcTask GetCurrentTask()
        {
            return _taskHandler.GetCurrentTask();
        }

        /// <summary>
        /// Gathers the dirty state of both models and the task handler and ORs flags together; the
        /// order of the if blocks does not change the result. For example, with only DeviceName
        /// changed, the Ethernet-parameters group is dirty because DeviceName belongs to it. The
        /// flags then become COREPARAMS, DEVICE_NAME and INTERNAL_COPROC, and CxmParametersChanged
        /// is set.
        /// </summary>
        private void ValidateModification()
        {
            bool isEthernetParametersDirty = IsEthernetParametersGroupDirty();
            // FirmwareSaltPwd is excluded here. A password-only change therefore adds just
            // INTERNAL_COPROC through IsFirmwareSaltPwdChanged, not the CET_EIP and
            // Connection_Signature flags.
            bool isEthernetServicesDirty = IsEthernetServicesGroupDirtyExceptFirmwareSaltPwd();
            // Pending deletions count as a task change even when no task parameter is dirty,
            // because deletion is deferred until after validation.
            bool isTaskDirty = IsTaskGroupDirty() || _taskHandler.IsCurrentTaskInfoDirty() || _taskHandler.DeletedTasks.Count > 0;

            var deviceName = _ipDhcpModel.GetWorkingCopy().ParameterAccess.GetParameter(IpDhcpModel.Id.DeviceName);
            var isDeviceNameDirty = deviceName.IsDirty;

            // ConnectionSignature also sits in the services group. A changed signature, when it
            // can be set, therefore raises the services flags too, on top of its own
            // INTERNAL_COPROC.
            var connectionSignature = _ipDhcpModel.GetWorkingCopy().ParameterAccess.GetParameter(IpDhcpModel.Id.ConnectionSignature);
            var isConnectionSignatureDirty = connectionSignature.IsDirty;

            // Starts at NoModification so the equality test below can spot the case where nothing
            // is dirty.
            ModificationManagementModel.ModificationTypeEnum modificationType = ModificationManagementModel.ModificationTypeEnum.NoModification;

            if (isTaskDirty)
                modificationType |= ModificationManagementModel.ModificationTypeEnum.CET_EIP_MODIFICATION
                                    | ModificationManagementModel.ModificationTypeEnum.TASK_MODIFICATION
                                    | ModificationManagementModel.ModificationTypeEnum.CET_TASK_MODIFICATION
                                    | ModificationManagementModel.ModificationTypeEnum.Connection_Signature;

            if (isEthernetParametersDirty)
                modificationType |= ModificationManagementModel.ModificationTypeEnum.COREPARAMS_MODIFICATION;

            // If Ethernet services are dirty
            if (isEthernetServicesDirty)
                modificationType |= ModificationManagementModel.ModificationTypeEnum.CET_EIP_MODIFICATION
                                    | ModificationManagementModel.ModificationTypeEnum.INTERNAL_COPROC
                                    | ModificationManagementModel.ModificationTypeEnum.Connection_Signature;

            // If firmware password has changed
            if (IsFirmwareSaltPwdChanged())
                modificationType |= ModificationManagementModel.ModificationTypeEnum.INTERNAL_COPROC;

            // Flags OR idempotently, so INTERNAL_COPROC raised by several conditions ends up set
            // once.
            if (isConnectionSignatureDirty)
                modificationType |= ModificationManagementModel.ModificationTypeEnum.INTERNAL_COPROC;

            // If device name is changed, a modification is needed
            if (isDeviceNameDirty)
                modificationType |= ModificationManagementModel.ModificationTypeEnum.DEVICE_NAME_MODIFICATION
                                    | ModificationManagementModel.ModificationTypeEnum.INTERNAL_COPROC;

            // If DeviceName or CxmParameter is changed, need to perform redundancy model modification, rebuild ProcessData to update redundancy parameters
            if (isDeviceNameDirty || isConnectionSignatureDirty)
                _configurationController.ProcessData.CxmParametersChanged = true;

            // If nothing has changed return
            if (modificationType == ModificationManagementModel.ModificationTypeEnum.NoModification)
            {
                // Even with nothing dirty, the success path runs synchronously with true. The
                // commits, task update, I/O export, save request and UI refresh all still happen.
                ProcessValidationModificationResult(true);
                return;
            }

            // The CET data change is announced before validation starts, and only when at least
            // one flag was raised.
            _configurationController.ModificationManager.InternalNotifyCetDataChanged(ModificationManagementModel.IncrementalModificationSource.Cip);
            // The outcome comes back through ProcessValidationModificationResult with the
            // validation result.
            _configurationController.ModificationManager.ValidateAndApplyModification(modificationType, false, ProcessValidationModificationResult);
        }

        /// <summary>
        /// On success both models are committed and the deferred task work runs; on failure both
        /// models are undone. The failure path also clears CxmParametersChanged, which
        /// ValidateModification may have set.
        /// </summary>
        private void ProcessValidationModificationResult(bool validationResult)
        {
            if (validationResult)
            {
                // IP/DHCP is committed before the task work, since it is not touched by
                // UpdateTaskRules.
                _ipDhcpModel.CommitChanges();
                _ethernetIoModel.CommitChanges();

                // Runs between the two EthernetIo commits, because the rule changes and default
                // values applied there dirty that model again. The second commit below saves
                // those changes.
                UpdateTaskRules();

                // Runs after the rules and deletions are applied and before the second commit, so
                // its changes to the Ethernet I/O model are saved by that commit.
                _taskHandler.UpdateCurrentTask();

                _ethernetIoModel.CommitChanges();

                // Export, save request and UI refresh follow the final commit, so they all see the
                // committed state.
                _configurationController.IoInfoExporter.ExportIoInfo();

                _dtmNotification.SignalSaveRequestToPersistenceManager(true);
                // The update code 112 and empty argument are passed through unchanged.
                _uiUpdateService?.OnUpdateUi(112, string.Empty);

            }
            else
            {
                // Undo discards the working-copy edits made by SetCetControlParameters in both
                // models.
                _ipDhcpModel.UndoChanges();
                _ethernetIoModel.UndoChanges();
                _configurationController.ProcessData.CxmParametersChanged = false;
            }
        }

        private void UpdateTaskRules()
        {
            // Only task-parameter rules are active while task-specific rules are added and
            // removed. The line that follows the loops switches to every other rule set.
            _ethernetIoModel.EnableRules(EnableRulesFlags.TaskParametersRules);

            foreach(var newTask in _taskHandler.NewAddedTasks)
            {
                // A new rule handler is fetched for every task; each task gets its own rules.
                _configurationController.CetControlInterfaceHandler.GetCetParameterRuleHandler().AddSpecificTaskRules(newTask);
            }

            foreach(var deletedTask in _taskHandler.DeletedTasks)
            {
                _configurationController.CetControlInterfaceHandler.GetCetParameterRuleHandler().RemoveSpecificTaskRules(deletedTask);
                // A task's rules are removed before the task itself, and only here, after
                // validation succeeded.
                _taskHandler.DeleteTask(deletedTask);
            }

            // XOR with All clears the TaskParametersRules bits, leaving every other rule group
            // enabled; this is the same mask used during initialization.
            _ethernetIoModel.EnableRules(EnableRulesFlags.All ^ EnableRulesFlags.TaskParametersRules);
            if (_taskHandler.NewAddedTasks.Count > 0)
            {
                // Defaults are only applied when at least one task was created, after the rule set
                // has been switched back.
                _ethernetIoModel.ApplyDefaultValue();
            }
            // Called last, after both NewAddedTasks and DeletedTasks have been read above.
            _taskHandler.ClearCachedTaskInfo();
        }

        private void InitializeEthernetParameters()
        {
            // Creates the group under the same id constant that the dirty checks and getters use
            // to fetch it.
            var ethernetParameterGroup = _ipDhcpModel.CreateGroup(CetControlOfflineParameter.GROUP_ID_ETHERNET_PARAMETERS, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty));

            // This one is registered with a literal id string, unlike its siblings, which use
            // IpDhcpModel.Id constants.
            var ipAddress = _ipDhcpModel.AddCetControlParameter("IPAddress", new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_ADDRESS), "192.168.0.12", new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.UNIT_EMPTY), false);
            ethernetParameterGroup.AddParameter(ipAddress, false);
            var subnetMask = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.SubnetMask, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_SUBNET_MASK), "255.255.255.0", new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.UNIT_EMPTY), false);
            ethernetParameterGroup.AddParameter(subnetMask, false);
            var gatewayAddress = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.GatewayAddress, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_DEFAULT_GATEWAY), "192.168.0.1", new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.UNIT_EMPTY), false);
            ethernetParameterGroup.AddParameter(gatewayAddress, false);
            // DHCP enable defaults to the text form of true and uses an empty unit token instead
            // of the empty-unit resource.
            var dhcpEnable = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.DHCPEnabled, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_DHCP_ENABLED), bool.TrueString, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            ethernetParameterGroup.AddParameter(dhcpEnable, false);
            // DeviceName lives in this group. A change to it therefore also makes the whole
            // Ethernet-parameters group dirty in ValidateModification.
            var deviceName = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.DeviceName, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_DEVICE_NAME), "Mx80_02_BMECXM01", new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.UNIT_EMPTY), false);
            ethernetParameterGroup.AddParameter(deviceName, false);
        }

        private void InitializePlcTasks()
        {
            _taskHandler.InitializeTask();
        }

        /// <summary>
        /// Every parameter here except SlotNumber is hidden. ConnectionSignature is inserted
        /// between EnablePRP and SysLogEnabled by InitializeConnectionSignature.
        /// </summary>
        private void InitializeEthernetServices()
        {
            var ethernetServicesGroup = _ipDhcpModel.CreateGroup(CetControlOfflineParameter.GROUP_ID_ETHERNET_SERVICES, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty));

            var enableRSTP = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.EnableRSTP, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty) , bool.FalseString, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            enableRSTP.Visible = false;
            ethernetServicesGroup.AddParameter(enableRSTP, false);

            var priorityConfiguration = _ipDhcpModel.AddCetControlParameter("RSTPBridgePriority", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "0", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            priorityConfiguration.Visible = false;
            ethernetServicesGroup.AddParameter(priorityConfiguration, false);

            var enableQOS = _ipDhcpModel.AddCetControlParameter("EnableQoS", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), bool.FalseString, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            enableQOS.Visible = false;
            ethernetServicesGroup.AddParameter(enableQOS, false);

            var qosPriorityBitForInput = _ipDhcpModel.AddCetControlParameter("QoSPriorityForInput", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "4096", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            qosPriorityBitForInput.Visible = false;
            ethernetServicesGroup.AddParameter(qosPriorityBitForInput, false);

            var qosPriorityBitForOutput = _ipDhcpModel.AddCetControlParameter("QoSPriorityForOutput", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "4096", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            qosPriorityBitForOutput.Visible = false;
            ethernetServicesGroup.AddParameter(qosPriorityBitForOutput, false);

            var enablePRP = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.EnablePRP, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), bool.FalseString, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            enablePRP.Visible = false;
            ethernetServicesGroup.AddParameter(enablePRP, false);

            InitializeConnectionSignature(ethernetServicesGroup);

            var enableSysLog = _ipDhcpModel.AddCetControlParameter("SysLogEnabled", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "false", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            enableSysLog.Visible = false;
            ethernetServicesGroup.AddParameter(enableSysLog, false);

            var sysLogIP = _ipDhcpModel.AddCetControlParameter("SysLogAddress", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "0.0.0.0", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            sysLogIP.Visible = false;
            ethernetServicesGroup.AddParameter(sysLogIP, false);

            var sysLogPort = _ipDhcpModel.AddCetControlParameter("SysLogPortNumber", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "0", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            sysLogPort.Visible = false;
            ethernetServicesGroup.AddParameter(sysLogPort, false);

            var sysLogProtocol = _ipDhcpModel.AddCetControlParameter("SysLogProtocol", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "TCP", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            sysLogProtocol.Visible = false;
            ethernetServicesGroup.AddParameter(sysLogProtocol, false);

            //enable/disable CCOTF capability
            var enableCCOTF = _ipDhcpModel.AddCetControlParameter("EnableCCOTF", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), bool.TrueString, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            enableCCOTF.Visible = false;
            ethernetServicesGroup.AddParameter(enableCCOTF, false);

            var isRedundantOwner = _ipDhcpModel.AddCetControlParameter("RedundantOwner", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), bool.FalseString, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            isRedundantOwner.Visible = false;
            ethernetServicesGroup.AddParameter(isRedundantOwner, false);

            var masterMode = _ipDhcpModel.AddCetControlParameter("MasterMode", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "0", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            masterMode.Visible = false;
            ethernetServicesGroup.AddParameter(masterMode, false);

            var cpuStateBehavior = _ipDhcpModel.AddCetControlParameter("CPUStateBehavior", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "0", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            cpuStateBehavior.Visible = false;
            ethernetServicesGroup.AddParameter(cpuStateBehavior, false);

            // The default rack id does not start with C, so through the reference rules it gives
            // rack identification "Mx80" and rack number "0".
            var rackId = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.RackId, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_ORIGINAL_RACK_ID), "Mx80", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), false);
            rackId.Visible = false;
            ethernetServicesGroup.AddParameter(rackId, false);

            // SlotNumber is the only parameter in this group left visible.
            var slotNumber = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.SlotNumber, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_SLOT_NUMBER), "3", new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.UNIT_EMPTY), true);
            ethernetServicesGroup.AddParameter(slotNumber, false);

            var ntpServer = _ipDhcpModel.AddCetControlParameter("DefaultNTPIPAddress1", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), "0.0.0.0", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            ntpServer.Visible = false;
            ethernetServicesGroup.AddParameter(ntpServer, false);

            // Defaults to empty. Its dirty state is checked separately and only raises
            // INTERNAL_COPROC.
            var firmwareSaltPwd = _ipDhcpModel.AddCetControlParameter("FirmwareSaltPwd", new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), String.Empty, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            firmwareSaltPwd.Visible = false;
            ethernetServicesGroup.AddParameter(firmwareSaltPwd, false);
        }

        private void InitializeOtherParametersAndRules()
        {
            // The rack identification and rack number parameters are not added to either group.
            // They are never serialized in the group lists and never counted by the group dirty
            // checks, and they are filled only by the rules below.
            var rackIdentification = _ipDhcpModel.AddStringParameter(IpDhcpModel.Id.ParameterRackIdentification, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_RACK_ID), string.Empty, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.UNIT_DASH), false);
            var rackNumber = _ipDhcpModel.AddStringParameter(IpDhcpModel.Id.ParameterRackNumber, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.CONFIG_IP_RACK_NUMBER), string.Empty, new SydaRio.DtmManager.Globalization.ResourceToken("", ResourceIDs.UNIT_EMPTY), false);
            var rackId = _ipDhcpModel.GetParameter(IpDhcpModel.Id.RackId);

            // Rules are enabled, minus task rules, before the reference rules are registered,
            // matching the mask UpdateTaskRules restores later.
            _ipDhcpModel.EnableRules(EnableRulesFlags.All ^ EnableRulesFlags.TaskParametersRules);
            // Both rack rules listen to the ActualStringValue property of RackId and write the
            // same property of their target parameter.
            _ipDhcpModel.AddParameterReferenceRule(rackId.Id, (ushort)PropertyId.ActualStringValueId, rackIdentification.Id, (ushort)PropertyId.ActualStringValueId, RackIdUpdater);
            _ipDhcpModel.AddParameterReferenceRule(rackId.Id, (ushort)PropertyId.ActualStringValueId, rackNumber.Id, (ushort)PropertyId.ActualStringValueId, RackNumberUpdater);

            var defaultNtpIpAddress1 = _ipDhcpModel.GetParameter(IpDhcpModel.Id.DefaultNTPIPAddress1);
            // The rule points back at its own source, so any change to DefaultNTPIPAddress1
            // triggers DefaultNtpIpAddressUpdater, which writes to a parameter in another model.
            _ipDhcpModel.AddParameterReferenceRule(defaultNtpIpAddress1.Id, (ushort)PropertyId.ActualStringValueId, defaultNtpIpAddress1.Id, (ushort)PropertyId.ActualStringValueId, DefaultNtpIpAddressUpdater, _configurationController);

            // Runs last, once both groups, the derived parameters and all rules are in place.
            _ipDhcpModel.Initialize();
        }

        private void DefaultNtpIpAddressUpdater(PropertyChangedInfo propertyChangedInfo, IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            var sourceParameter = propertyChangedInfo.Parameter;
            var defaultNtpIpAddressString = sourceParameter.GetProperty<string>((ushort)PropertyId.ActualStringValueId);

            var ntpClientConfigurationModel = _configurationController.ConfigurationModel.EipNetworkSettings.GetNtpClientConfigurationModel();
            var ntpClientParameter = ntpClientConfigurationModel.GetParameter(ConfigurationModel.ParameterModel.GeneralSettings.NtpClientConfiguration.NtpClientConfigurationModel.ParameterId.PrimaryNtpSvrIpAddress);

            if (ntpClientParameter == null)
            {
                return;
            }

            var actualIpOfNtpClientParameter = ntpClientParameter.GetProperty<string>((ushort)PropertyId.ActualStringValueId);
            // The match against the unset address is exact and ordinal, so a client value with
            // extra spaces counts as configured.
            if (!String.IsNullOrEmpty(defaultNtpIpAddressString) && String.Equals(actualIpOfNtpClientParameter, "0.0.0.0"))
            {
                ntpClientParameter.SetProperty((ushort)PropertyId.ActualStringValueId, defaultNtpIpAddressString);
            }
        }

        /// <summary>
        /// Derives the rack number from the new RackId. Empty gives "0", and ids not starting with
        /// C or c also give "0". For ids starting with C or c, for example, "CRA1" gives "RA1" and
        /// "c7" gives "7".
        /// </summary>
        private void RackNumberUpdater(PropertyChangedInfo propertyChangedInfo, IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            var sourceParameter = propertyChangedInfo.Parameter;
            var rackId = sourceParameter.GetProperty<string>((ushort)PropertyId.ActualStringValueId);

            if (string.IsNullOrEmpty(rackId))
            {
                // rack number is "0" when rack id is invalid
                targetParameter.SetProperty((ushort)PropertyId.ActualStringValueId, "0");
                return;
            }

            // Passing a null culture to this overload uses the current culture, and ignoreCase is
            // true, so lowercase c also matches.
            if (rackId.StartsWith("C", true, null))
            {
                // Ids of length 2 to 4 keep everything after the C. Ids of 5 or more keep 3
                // characters, so "CRA0123" gives "RA0". A bare "C" sets nothing and keeps the
                // previous number.
                if (rackId.Length > 1 && rackId.Length < 5)
                {
                    // in case of C followed by up to three characters (e.g. CRA1)
                    targetParameter.SetProperty((ushort)PropertyId.ActualStringValueId, rackId.Substring(1, rackId.Length - 1));
                    return;
                }
                else if(rackId.Length >= 5)
                {
                    targetParameter.SetProperty((ushort)PropertyId.ActualStringValueId, rackId.Substring(1, 3));
                    return;
                }
            }
            else
            {
                // when rack id is not started with C, rack number is "0"
                // when rack id is "Mx80"
                targetParameter.SetProperty((ushort)PropertyId.ActualStringValueId, "0");
            }
        }

        /// <summary>
        /// Empty gives "0", any id starting with C or c becomes "CRA", and anything else is copied
        /// unchanged. For example, "c12" becomes "CRA" and "Mx80" stays "Mx80".
        /// </summary>
        private void RackIdUpdater(PropertyChangedInfo propertyChangedInfo, IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            var sourceParameter = propertyChangedInfo.Parameter;
            var rackId = sourceParameter.GetProperty<string>((ushort)PropertyId.ActualStringValueId);

            if (string.IsNullOrEmpty(rackId))
            {
                targetParameter.SetProperty((ushort)PropertyId.ActualStringValueId, "0");
                return;
            }

            targetParameter.SetProperty((ushort)PropertyId.ActualStringValueId, rackId.StartsWith("C", true, null) ? "CRA" : rackId);
        }

        private bool IsEthernetParametersGroupDirty()
        {
            var group = _ipDhcpModel.GetWorkingCopy().GroupAccess.GetGroup(CetControlOfflineParameter.GROUP_ID_ETHERNET_PARAMETERS);

            // True as soon as any parameter in the group is dirty, FirmwareSaltPwd and
            // ConnectionSignature included.
            return group.ParameterAccess.AllParameters.Any(parameter => parameter.IsDirty);
        }

        private bool IsEthernetServicesGroupDirtyExceptFirmwareSaltPwd()
        {
            var group = _ipDhcpModel.GetWorkingCopy().GroupAccess.GetGroup(CetControlOfflineParameter.GROUP_ID_ETHERNET_SERVICES);

            // Same as the check above but on the services group, skipping FirmwareSaltPwd.
            return group.ParameterAccess.AllParameters.Any(parameter => (parameter.Id != IpDhcpModel.Id.FirmwareSaltPwd) && parameter.IsDirty);
        }

        private bool IsFirmwareSaltPwdChanged()
        {
            var group = _ipDhcpModel.GetWorkingCopy().GroupAccess.GetGroup(CetControlOfflineParameter.GROUP_ID_ETHERNET_SERVICES);

            var parameter = group.ParameterAccess.GetParameter(IpDhcpModel.Id.FirmwareSaltPwd);
            // A group without that parameter counts as unchanged rather than throwing.
            return (parameter != null && parameter.IsDirty);
        }

        private bool IsTaskGroupDirty()
        {
            // The task group is read from the Ethernet I/O working copy, not from the IP/DHCP
            // model.
            var taskGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup(ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings.EthernetIoModel.GroupName.GroupTask);
            return taskGroup.ParameterAccess.AllParameters.Any(parameter => parameter.IsDirty);
        }

        /// <summary>
        /// Every CetControlOfflineParameter in the group is emitted with its current value, dirty
        /// or not; dirtiness only decides whether an incremental build gets null. Parameters of
        /// other types count toward dirtiness but are never emitted. A non-incremental build always
        /// gets a list, which may be empty.
        /// </summary>
        private List<GeneratedDataModel.CetDtmInformation.Parameter> GetCetControlParameters(sbyte buildType, String groupId)
        {
            List<GeneratedDataModel.CetDtmInformation.Parameter> cetControlParameters = new List<GeneratedDataModel.CetDtmInformation.Parameter>();
            var group = _ipDhcpModel.GetWorkingCopy().GroupAccess.GetGroup(groupId);

            Boolean dirtyParameterExist = false;
            foreach (var parameter in group.ParameterAccess.AllParameters)
            {
                if (parameter.IsDirty)
                {
                    dirtyParameterExist = true;
                }

                var cetControlOfflineParameter = parameter as CetControlOfflineParameter;
                if (cetControlOfflineParameter != null)
                {
                    var cetControlParameter = new GeneratedDataModel.CetDtmInformation.Parameter
                    {
                        id = cetControlOfflineParameter.Id,
                        value = cetControlOfflineParameter.Value,
                        lockedForChanges = cetControlOfflineParameter.LockedForChange
                    };
                    // For both groups this fetches, every parameter except ConnectionSignature
                    // gets lockedForChangesSpecified. The signature's lock flag is therefore left
                    // out of the XML.
                    if (groupId == CetControlOfflineParameter.GROUP_ID_ETHERNET_PARAMETERS
                        || groupId == CetControlOfflineParameter.GROUP_ID_ETHERNET_SERVICES)
                    {
                        if (cetControlParameter.id != IpDhcpModel.Id.ConnectionSignature)
                            cetControlParameter.lockedForChangesSpecified = true;
                    }
                    cetControlParameters.Add(cetControlParameter);
                }
            }

            // If buildType is an incremental build and there is no dirty Parameter, returns null
            if ((dirtyParameterExist == false) && (buildType == CetControlOfflineParameter.INCREMENTAL_BUILD))
                return null;

            return cetControlParameters;
        }

        private void SetCetControlParameters(ParameterGroup parameterGroup)
        {
            if(parameterGroup == null)
            {
                return;
            }

            foreach (var parameter in parameterGroup.Parameter)
            {
                // A group-level lock is pushed down to parameters that do not specify their own,
                // changing the deserialized input in place before each parameter is applied.
                if (parameterGroup.lockedForChangesSpecified && !parameter.lockedForChangesSpecified)
                {
                    parameter.lockedForChanges = parameterGroup.lockedForChanges;
                }
                SetCetControlParameter(parameter);
            }
        }

        private void SetCetControlParameter(GeneratedDataModel.CetDtmInformation.Parameter cetControlParameter)
        {
            // Checked first, so a fixed signature from settings is never overwritten by a command;
            // the call is logged and skipped.
            if (CheckForFixedConnectionSignature(cetControlParameter))
            {
                Logger.LoggerInstance.LogMessage(LoggerLevel.Info,
                   "SingleEntryPointHandler",
                   "SetCetControlParameter",
                   "SEP call ignored for Connection Signature",
                   "UseFixedConnectionSignature is true in settings file.");

                return;
            }

            var parameter = _ipDhcpModel.GetWorkingCopy().ParameterAccess.GetParameter(cetControlParameter.id);
            // Ids unknown to the IP/DHCP working copy are dropped without any log entry.
            if (parameter == null)
            {
                return;
            }

            var cetControlOfflineParameter = parameter as CetControlOfflineParameter;
            if (cetControlOfflineParameter != null)
            {
                // A null value keeps the current value, but the lock flag is always overwritten,
                // using false when the input left it unset.
                if (cetControlParameter.value != null)
                {
                    cetControlOfflineParameter.Value = cetControlParameter.value;
                }
                cetControlOfflineParameter.LockedForChange = cetControlParameter.lockedForChanges;
            }
            else
            {
                // Parameters of other types get the raw value string through the parameter
                // provider, even when it is null.
                ParameterProvider.Instance.SetValue(ref parameter, cetControlParameter.value);
            }
        }

        private static bool CheckForFixedConnectionSignature(GeneratedDataModel.CetDtmInformation.Parameter cetControlParameter)
        {
            // Only ConnectionSignature is ever treated as fixed; every other id returns false at
            // once.
            if (cetControlParameter.id != IpDhcpModel.Id.ConnectionSignature)
            {
                return false;
            }

            var useFixedConnectionSignature = SettingFileAccess.SettingsReader.GetProperty("DebugSettings", "UseFixedConnectionSignature");

            // The settings file is read on every call, and only the exact string "1" turns the
            // override on.
            return useFixedConnectionSignature == "1";
        }

        private void InitializeConnectionSignature(SydaRio.DtmManager.Parameter.Groups.IParameterGroup ethernetServicesGroup)
        {
            // CIP connection signature default value is 0 as it is computed at startup by autoMode
            // But it is possible for developers to set the value through the settings file
            var useFixedConnectionSignature = SettingFileAccess.SettingsReader.GetProperty("DebugSettings", "UseFixedConnectionSignature");
            var fixedConnectionSignature = "0";
            if (useFixedConnectionSignature == "1")
            {
                // Only read when the override is on; otherwise the signature defaults to "0".
                fixedConnectionSignature = SettingFileAccess.SettingsReader.GetProperty("DebugSettings", "FixedConnectionSignature");
                // if 0x is contained, a hexadecimal value is expected
                if (fixedConnectionSignature.Contains("0x"))
                {
                    // Replace removes every "0x" occurrence, then the rest is parsed as
                    // hexadecimal and stored as decimal text. For example, "0x1A" gives "1A", then
                    // 26, then "26". Text without "0x" is stored unchanged, and parse errors or
                    // values over uint range throw.
                    fixedConnectionSignature = fixedConnectionSignature.Replace("0x", "");
                    fixedConnectionSignature = uint.Parse(fixedConnectionSignature, NumberStyles.HexNumber).ToString(CultureInfo.InvariantCulture);
                }
            }

            // The signature is stored as decimal text under IpDhcpModel.Id.ConnectionSignature,
            // the id that CheckForFixedConnectionSignature and the dirty checks look for.
            var connectionSignature = _ipDhcpModel.AddCetControlParameter(IpDhcpModel.Id.ConnectionSignature, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), fixedConnectionSignature, new SydaRio.DtmManager.Globalization.ResourceToken(string.Empty), true);
            connectionSignature.Visible = false;

            ethernetServicesGroup.AddParameter(connectionSignature, false);
        }
    }
}
