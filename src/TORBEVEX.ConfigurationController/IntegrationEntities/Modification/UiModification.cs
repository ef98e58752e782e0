namespace TORBEVEX.ConfigurationController.IntegrationEntities.Modification
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using SydaRio.DtmManager.Parameter.Groups;
    using ConfigurationModel.ParameterModel.ModificationManagementModel;
    using ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
    using Interop.Interfaces;

    /// <summary>
    /// Class responsible for the handling of modification changes resulting from the CET user interface.
    /// </summary>
    public class UiModification
    {
        /// <summary>
        /// The modification manager
        /// </summary>
        private readonly ModificationManager _modificationManager;

        /// <summary>
        /// The configuration model
        /// </summary>
        private readonly ConfigurationModel.ParameterModel.ConfigurationParameterModel _configurationModel;

        /// <summary>
        /// The dtm notification
        /// </summary>
        private readonly IDtmNotification _dtmNotification;

        /// <summary>
        /// The user dialog service.
        /// </summary>
        private readonly IUserDialogService _userDialogService;

        /// <summary>
        /// The action state
        /// </summary>
        private readonly ActionState _actionState;

        /// <summary>
        /// To export the DTM information
        /// </summary>
        private readonly IntegrationEntities.IOInfoExport.IoInfoExporter _ioInfoExporter;

        /// <summary>
        /// To handle the audit trail recording for variable change
        /// </summary>
        private readonly IntegrationEntities.AuditTrail.AuditTrailVariableEventHandler _auditTrailVariableEventHandler;

        /// <summary>
        /// To check whether any change in IOVariableName for slaves
        /// </summary>
        private bool _isIoVariableNameChanged;

        /// <summary>
        /// To check whether any change in EthernetIOparameter
        /// </summary>
        private bool _isEthernetIoParameterChanged;
        /// <summary>
        /// Used to read the DTM tag for the titles of the confirmation dialogs.
        /// </summary>
        private readonly ConfigurationController _configurationController;

        /// <summary>
        /// Initializes a new instance of the <see cref="UiModification" /> class.
        /// </summary>
        /// <param name="modificationManager">The modification manager.</param>
        /// <param name="configurationController">The configuration controller.</param>
        /// <param name="dtmNotification">Report modification applying and modification errors.</param>
        /// <param name="userDialogService">The user dialog service.</param>
        /// <param name="actionState">The action state.</param>
        /// <param name="ioInfoExporter">The IO info exporter.</param>
        public UiModification(ModificationManager modificationManager, ConfigurationController configurationController, IDtmNotification dtmNotification, IUserDialogService userDialogService, ActionState actionState, IntegrationEntities.IOInfoExport.IoInfoExporter ioInfoExporter)
        {
            _configurationController = configurationController;
            _modificationManager = modificationManager;
            _configurationModel = configurationController.ConfigurationModel;
            _dtmNotification = dtmNotification;
            _userDialogService = userDialogService;
            _actionState = actionState;
            _ioInfoExporter = ioInfoExporter;
            _isIoVariableNameChanged = false;
            _isEthernetIoParameterChanged = false;
            this._auditTrailVariableEventHandler = new IntegrationEntities.AuditTrail.AuditTrailVariableEventHandler(configurationController);
        }

        /// <summary>
        /// CET request to close this device.
        /// </summary>
        /// <returns>
        /// Returns whether the close request was can be approved.
        /// </returns>
        public bool CancelModificationRequested()
        {
            // Closing is always approved; this only decides whether pending edits are kept or
            // thrown away first.
            if (IsDirty)
            {
                // If any parameter is invalid, the user is not asked and the edits are dropped
                // with no message.
                if (AllModifiedParametersValid)
                {
                    string assetName = this._configurationController.DtmInformationHandler.GetDtmTag();
                    string userMessage = LanguageProxy.LanguageSupport.GetNlsString("ASK_USER_CLOSE_UI_ACCEPT_CHANGES");

                    // Button2, No, is the default, so a careless confirm throws the edits away.
                    ResultButton result = _userDialogService.ShowDialog(IconType.Question, assetName, userMessage, DialogButton.YesNo, DefaultButton.Button2);

                    // The value returned by the apply step is not used, so a cancelled apply still
                    // lets the close go ahead.
                    if (result == ResultButton.Yes)
                    {
                        this.ValidateAndApplyModification();
                    }

                    if (result == ResultButton.No)
                    {
                        // Any result other than Yes or No leaves the edits as they are.
                        CancelChangesInDataModel();
                    }
                }                
                else
                {
                    CancelChangesInDataModel();
                }
            }          
   
            return true;
        }

        /// <summary>
        /// Cancels the changes in data model.
        /// </summary>
        private void CancelChangesInDataModel()
        {
            _configurationModel.EipNetworkSettings.Cancel();

            foreach (SlaveDeviceModel slaveDevice in _configurationModel.TopologyConfiguration.SlaveDevices)
            {
                slaveDevice.Cancel();
            }
        }

        /// <summary>
        /// Tries to validate the modified parameters and if successful compares the current firmware version with the configured one.
        /// </summary>
        /// <returns>
        /// Returns whether the apply process was canceled.
        /// </returns>
        public bool ValidateAndApplyModification()
        {
            //Save the modified Variables in the audit trail list
            _auditTrailVariableEventHandler.SaveModifiedVariableInformation();

            ModificationTypeEnum modificationType = ModificationTypeEnum.NotSet;
            IncrementalModificationSource modType = IncrementalModificationSource.ModTypeNone;

            //Incrementally update the ioname of the Slaves
            if (IsIoVariableNameChanged())
            {
                // This is a plain assignment, not an OR, and it is safe only because it is the
                // first flag set from NotSet.
                modificationType = ModificationTypeEnum.DtmParameterVariableName;
                // The flag is kept because UpdateIoInfoForExport reads it later, after the models
                // are applied and no longer dirty.
                _isIoVariableNameChanged = true;

                modType = IncrementalModificationSource.ModTypeDtmApplicationGenerator;
            }
            else
            {
                _isIoVariableNameChanged = false;
            }

            //Incrementally update the ethernet network parameters
            if (IsEthernetParameterChanged())
            {
                modificationType |= ModificationTypeEnum.DtmParameterDhcpNetworkSettings;
                modType |= IncrementalModificationSource.ModTypeDtmApplicationGenerator;
            }

            //Incrementally update PRM setting
            if (IsPrmSettingChanged())
            {
                modificationType |= ModificationTypeEnum.DtmParameter;
                modType |= IncrementalModificationSource.ModTypeDtmPrmGeneration;
            }

            // A changed task sets PRM and global flags but adds no modType, so the CET is not
            // notified about it alone. It also forces an I/O export on apply.
            if (IsTaskParameterChanged())
            {
                _isEthernetIoParameterChanged = true;
                modificationType |= ModificationTypeEnum.PrmChange | ModificationTypeEnum.DtmParameter | ModificationTypeEnum.DtmParameterGlobal;
            }


            if (modType != IncrementalModificationSource.ModTypeNone)
            {
                // The CET is told which generators are affected before the modification manager
                // validates, with or without a later apply.
                this._modificationManager.InternalNotifyCetDataChanged(modType);
            }

            // With no incremental type, the apply happens at once with no validation. This means
            // SignalAuditTrailEvents runs twice, once inside ApplyModification and once here.
            if (modificationType == ModificationTypeEnum.NotSet)
            {
                this.ApplyModification(true);
                _auditTrailVariableEventHandler.SignalAuditTrailEvents();
                return true;
            }
            else
            {
                // Here the manager decides, and ApplyModification runs as its callback with true
                // or false.
                return this._modificationManager.ValidateAndApplyModification(modificationType, false, this.ApplyModification);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            get
            {
                bool isSettingsDirty = _configurationModel.EipNetworkSettings.IsDirty;

                // Check if eip settings are dirty
                if (isSettingsDirty == true)
                {
                    return true;
                }

                // Check if topology slaves are dirty.
                foreach (SlaveDeviceModel slave in _configurationModel.TopologyConfiguration.SlaveDevices)
                {
                    // The slave checks stop at the first dirty slave; an empty slave list counts
                    // as clean.
                    if (slave.IoModel.IsDirty || slave.VariableEditorController.VariablesModel.IsDirty)
                    {
                        return true;
                    }
                }

                // None was dirty, return false
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether all modified parameters valid.
        /// </summary>
        /// <value><c>true</c> if all modified parameters valid; otherwise, <c>false</c>.</value>
        public bool AllModifiedParametersValid
        {
            get
            {
                if (!_configurationModel.EipNetworkSettings.AllModifiedParametersValid)
                {
                    return false;
                }

                foreach (SlaveDeviceModel slave in _configurationModel.TopologyConfiguration.SlaveDevices)
                {                                  
                    // Variable models are checked with AllParametersValid, not just the modified
                    // ones, so an invalid variable that was never edited still fails the check.
                    if (!slave.IoModel.AllModifiedParametersValid || !slave.VariableEditorController.VariablesModel.AllParametersValid)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Close the user interface and notify DTM what to do.
        /// </summary>
        /// <param name="canApply">if set to <c>true</c> [can apply].</param>
        public void Close(bool canApply)
        {
            // When canApply is false, or nothing is dirty, the edits stay in the model untouched.
            if (this.IsDirty)
            {
                if (canApply)
                {
                    string assetName = this._configurationController.DtmInformationHandler.GetDtmTag();
                    string userMessage = LanguageProxy.LanguageSupport.GetNlsString("ASK_USER_CLOSE_UI_ACCEPT_CHANGES");

                    ResultButton result = _userDialogService.ShowDialog(IconType.Question, assetName, userMessage, DialogButton.YesNo, DefaultButton.Button2);

                    // On No, the audit trail events are not discarded, unlike the cancel branch of
                    // ApplyModification.
                    if (result == ResultButton.No)
                    {
                        _configurationModel.EipNetworkSettings.Cancel();

                        foreach (SlaveDeviceModel slave in _configurationModel.TopologyConfiguration.SlaveDevices)
                        {
                            slave.Cancel();
                        }

                        return;
                    }

                    // Any answer other than No, Yes included, applies the changes.
                    this.ValidateAndApplyModification();
                }
            }
        }

        /// <summary>
        /// check changes in the PRM settings. 
        /// </summary>
        /// <returns>if the changes are in PRM true else false</returns>
        private bool IsPrmSettingChanged()
        {
            // ParameterTask is checked here through IsHoldupTimeChanged, so a task change also
            // counts as a PRM change.
            return IsHoldupTimeChanged() ||
                   IsStartingModeChanged() ||
                   IsFallBackChanged() ||
                   _configurationModel.EipNetworkSettings.GetNtpClientConfigurationModel().IsDirty ||
                   _configurationModel.EipNetworkSettings.GetSecurityModel().IsDirty ||
                   _configurationModel.EipNetworkSettings.GetSnmpModel().IsDirty;
        }

        /// <summary>
        /// check the changes in the StartingMode. 
        /// </summary>
        /// <returns>if the starting mode is changed true else false</returns>
        private bool IsStartingModeChanged()
        {
            // A missing parameter counts as unchanged, not as an error.
            var parameter = _configurationModel.EipNetworkSettings.GetEthernetIoModel().GetActualParameter("StartingMode");
            if (parameter != null)
            {
                return parameter.IsDirty;
            }

            return false;
        }

        /// <summary>
        /// check the changes in the FallBack. 
        /// </summary>
        /// <returns>if the fall back is changed true else false</returns>
        private bool IsFallBackChanged()
        {
            var parameter = _configurationModel.EipNetworkSettings.GetEthernetIoModel().GetActualParameter("FallbackStrategy");
            if (parameter != null)
            {
                return parameter.IsDirty;
            }

            return false;
        }

        /// <summary>
        /// check the changes in the Holdup Time
        /// </summary>
        /// <returns>if the HoldupTime is changed true else false</returns>
        private bool IsHoldupTimeChanged()
        {
            var parameter = _configurationModel.EipNetworkSettings.GetEthernetIoModel().GetActualParameter("ParameterTask");
            bool isHoldupTimeChanged = false;

            if (parameter != null)
            {
                isHoldupTimeChanged = parameter.IsDirty;
            }

            if (isHoldupTimeChanged)
            {
                return isHoldupTimeChanged;
            }

            var parameterHoldUpTime = _configurationModel.EipNetworkSettings.GetEthernetIoModel().GetActualParameter("ParameterHoldUpTime");
            if (parameterHoldUpTime != null)
            {
                return parameterHoldUpTime.IsDirty;
            }

            return false;
        }

      
        /// <summary>
        /// Checks the changes in the Task Parameter.
        /// </summary>
        /// <returns>If the TaskParameter is changed true else false</returns>

        private bool IsTaskParameterChanged()
        {
            var parameterTask = _configurationModel.EipNetworkSettings.GetEthernetIoModel().GetActualParameter("ParameterTask");
            bool isTaskChanged = false;

           if (parameterTask != null)
           {
               isTaskChanged = parameterTask.IsDirty;
           }

           if (isTaskChanged)
           {
               return isTaskChanged;
           }

           // The task parameters under GroupTask are read from the working copy, so edits that are
           // not applied yet are seen.
           IParameterGroup currentTaskGroup = _configurationModel.EipNetworkSettings.GetEthernetIoModel().GetWorkingCopy().GroupAccess.GetGroup("GroupTask");
           // Nested groups are searched recursively, so a dirty parameter at any depth counts.
           foreach (IParameterGroup group in currentTaskGroup.GroupAccess.GetGroups(GetGroupOptions.Recursive))
           {
               if (group != null)
               {
                   foreach (SydaRio.DtmManager.Parameter.Types.IParameter parameter in group.ParameterAccess.AllParameters)
                   {
                       if (parameter != null && parameter.IsDirty)
                       {
                           return true;
                       }
                   }
               }
           }
           
           return false;
        }

        /// <summary>
        /// Applies the modification.
        /// </summary>
        /// <param name="canApply">check whether the modification is applied.</param>
        private void ApplyModification(bool canApply)
        {
            // The UiCommit state covers the whole apply or cancel and is reset to Default at the
            // end. An exception thrown in between leaves it set.
            _actionState.SetActionState(ActionStates.UiCommit);

            if (canApply == true)
            {
                _configurationModel.EipNetworkSettings.Apply();

                foreach (SlaveDeviceModel slaveDeviceModel in _configurationModel.TopologyConfiguration.SlaveDevices)
                {
                    slaveDeviceModel.Apply();                    
                }

                _auditTrailVariableEventHandler.SignalAuditTrailEvents();

                // This must come after Apply, because the export uses the applied values, and
                // before persistence is asked to save.
                this.UpdateIoInfoForExport();

                _dtmNotification.SignalSaveRequestToPersistenceManager(true);                    
            }
            else
            {
                _configurationModel.EipNetworkSettings.Cancel();

                foreach (SlaveDeviceModel slaveDeviceModel in _configurationModel.TopologyConfiguration.SlaveDevices)
                {
                    slaveDeviceModel.Cancel();
                }

                // Cancelling drops the audit events saved at the start of
                // ValidateAndApplyModification, so rejected edits are never recorded.
                _auditTrailVariableEventHandler.DiscardAuditTrailEvents(); 
            }

            _actionState.SetActionState(ActionStates.Default);
        }

        /// <summary>
        /// Updates the IO information for export.
        /// </summary>
        private void UpdateIoInfoForExport()
        {
            //if ethernet IO parameters has been changed
            if (this._isIoVariableNameChanged || this._isEthernetIoParameterChanged)
            {
                this._ioInfoExporter.ExportIoInfo();                                
            }
        }

        /// <summary>
        /// Reports whether any parameter in the working copy's EthernetParameters group is dirty. A
        /// parameter id that cannot be found is skipped.
        /// </summary>
        private bool IsEthernetParameterChanged()
        {
            bool isEthernetParameterChanged = false;
            //check the changes in the ethernet parameters
            //WorkingCopy
            var ethParameterIds = this._configurationModel.EipNetworkSettings.GetIpDhcpModel().GetWorkingCopy().GroupAccess.GetGroup("EthernetParameters").ParameterIds;
            SydaRio.DtmManager.Parameter.Types.IParameter ethernetParameter;
            foreach (string ethParameterId in ethParameterIds)
            {
                ethernetParameter = this._configurationModel.EipNetworkSettings.GetIpDhcpModel().GetWorkingCopy().ParameterAccess.GetParameter(ethParameterId);
                if (ethernetParameter != null && ethernetParameter.IsDirty)
                {
                    isEthernetParameterChanged = true;
                    break;
                }
            }

            return isEthernetParameterChanged;
        }

        /// <summary>
        /// Determines whether [is io variable name changed].
        /// </summary>
        /// <returns>
        /// Returns whether Io variable name was changed.
        /// </returns>
        private bool IsIoVariableNameChanged()
        {
            bool isIoVariableNameChanged = false;

            //Check the changes in IoVariablename
            foreach (var slave in _configurationModel.TopologyConfiguration.SlaveDevices)
            {
                //WorkingCopy
                SydaRio.DtmManager.Parameter.Types.IParameter ioVariableName = slave.IoModel.GetWorkingCopy().ParameterAccess.GetParameter("ParameterVariableName" + slave.IoModel.Id);
                if (ioVariableName != null && ioVariableName.IsDirty)
                {
                    isIoVariableNameChanged = true;
                    break;
                }
            }

            return isIoVariableNameChanged;
        }

    }
}
