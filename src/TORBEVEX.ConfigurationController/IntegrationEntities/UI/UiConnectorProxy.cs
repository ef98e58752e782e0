/*
 * Forwards UI requests to the configuration model and the editing services. The constructor builds
 * the data, structure and variable editor providers straight from the controller's
 * ConfigurationModel. Initialize then supplies the services, the validator and the UiModification
 * that the rest of the proxy depends on. View and parameter calls go to UiDataProvider or
 * UiStructureProvider, and apply, cancel and close go to UiModification. Variable calls parse the
 * XML, look up the slave device by its editor id, and hand the result to that device's
 * VariableEditorController, with IO signal name validation on add and edit.
 */
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport;
using TORBEVEX.ConfigurationController.IntegrationEntities.Modification;
using TORBEVEX.ConfigurationController.Utilities;
using TORBEVEX.ConfigurationModel;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.Exceptions;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI
{
    /// <summary>
    /// Facade for the UI. Most public methods catch every exception, log it, and return an empty
    /// string, null or nothing, so failures never reach the caller. Initialize must run before any
    /// method that uses _uiModification, the validator or the data providers.
    /// </summary>
    public class UiConnectorProxy
    {
        /// <summary>
        /// Reads the dirty flag of the UiModification created in Initialize, so it only has meaning
        /// after Initialize. It has no try/catch, so any exception reaches the caller.
        /// </summary>
        public bool IsModified => _uiModification.IsDirty;

        /// <summary>
        /// Built in the constructor and kept for the proxy's lifetime. The structure provider sees
        /// only the topology part of the model.
        /// </summary>
        private readonly UiStructureProvider _uiStructureProvider;
        private readonly UiDataProvider _uiDataProvider;
        /// <summary>
        /// Same model object as the controller's ConfigurationModel. GetSlaveDevice searches its
        /// TopologyConfiguration.
        /// </summary>
        private readonly ConfigurationParameterModel _configurationParameterModel;
        private readonly VariableEditorDataProvider _variableEditorDataProvider;
        /// <summary>
        /// Created in Initialize and used only by AddVariables and EditVariables.
        /// </summary>
        private IoSignalNameValidator _signalNamingValidator;
        private IDtmNotification _dtmNotification;
        private IUserDialogService _userDialogService;

        /// <summary>
        /// Created in Initialize. Apply, Cancel, Close and IsModified all go through it.
        /// </summary>
        private UiModification _uiModification;
        private ActionState _actionState;

        private readonly ConfigurationController _configurationController;
        /// <summary>
        /// Not used by the proxy itself. It is stored only so it can be passed into UiModification.
        /// </summary>
        private IoInfoExporter _ioInfoExporter;

        /// <summary>
        /// Dereferences configurationController.ConfigurationModel and its TopologyConfiguration at
        /// once, so both must already exist when the proxy is built.
        /// </summary>
        public UiConnectorProxy(ConfigurationController configurationController)
        {
            _configurationController = configurationController;

            _variableEditorDataProvider = new VariableEditorDataProvider();
            _uiDataProvider = new UiDataProvider(configurationController.ConfigurationModel);
            _uiStructureProvider = new UiStructureProvider(configurationController.ConfigurationModel.TopologyConfiguration);
            _configurationParameterModel = configurationController.ConfigurationModel;
        }
        /// <summary>
        /// Calling this again replaces the validator and the UiModification with new instances, so
        /// IsModified then reports the new instance's state.
        /// </summary>
        public void Initialize(IDtmNotification dtmNotification, UserRoleProvider userRoleProvider, IUserDialogService userDialogService, IUiUpdateService updateService, ICetControlIoNamingHandler cetIoNamingHandler, IDtmInfoProvider dtmInfoProvider, ModificationManager modificationManager, ActionState actionState, IoInfoExporter ioInfoExporter)
        {
            _dtmNotification = dtmNotification;
            // Assigned before _uiDataProvider.Initialize, which receives _actionState rather than
            // the parameter.
            _actionState = actionState;
            _ioInfoExporter = ioInfoExporter;
            _variableEditorDataProvider.Initialize(userRoleProvider);
            _uiDataProvider.Initialize(userRoleProvider, updateService, cetIoNamingHandler, _actionState, modificationManager);
            _userDialogService = userDialogService;
            _signalNamingValidator = new IoSignalNameValidator(dtmInfoProvider, userDialogService, cetIoNamingHandler, dtmNotification);
            // Kept last because it reads the fields assigned above. Moving it earlier would hand
            // null services to UiModification.
            _uiModification = new UiModification(modificationManager, _configurationController, _dtmNotification, _userDialogService, _actionState, _ioInfoExporter);
        }

        /// <summary>
        /// canApply is passed straight through to _uiModification.Close.
        /// </summary>
        public void Close(bool canApply)
        {
            // Unlike the other public methods, this has no try/catch, so exceptions from closing
            // reach the caller.
            _uiModification.Close(canApply);
        }

        public void Apply()
        {
            try
            {
                // A failure here is only logged, so the caller gets no signal. Checking IsModified
                // afterward is the way to see whether the changes were committed.
                _uiModification.ValidateAndApplyModification();
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to commit changes", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        public bool Cancel()
        {
            try
            {
                // Returns UiModification's answer when no exception occurs.
                return _uiModification.CancelModificationRequested();
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to discard changes", ex);
                FxmExceptionHandler.LogException(fxmException);
                // When an exception occurs, true is returned so the caller still closes.
                return true; // As a cancel-function, it returns the value to close the app in either case
            }
        }

        public string GetParameterDescription(string viewId, string parameterId)
        {
            try
            {
                // On failure the caller receives "", which looks the same as a parameter with an
                // empty description.
                return _uiDataProvider.GetParameterDescription(viewId, parameterId);
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to get parameter description", ex);
                FxmExceptionHandler.LogException(fxmException);
                return "";
            }
        }

        public string GetViewData(string viewId)
        {
            try
            {
                // Returns "" on failure, so callers must treat an empty string as possibly an
                // error.
                return _uiDataProvider.GetViewData(viewId);
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to get view data", ex);
                FxmExceptionHandler.LogException(fxmException);
                return "";
            }
        }

        public void SetEngineeringValue(string viewId, string parameterId, string value)
        {
            try
            {
                // Errors are swallowed, so the UI cannot tell from this call whether the value was
                // stored.
                _uiDataProvider.SetEngineeringValue(viewId, parameterId, value);
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to set engineering value", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        public void AddEngineeringParameter(string viewId, string parameterXml)
        {
            try
            {
                // parameterXml is passed on unparsed, and UiDataProvider interprets it.
                _uiDataProvider.AddEngineeringParameter(viewId, parameterXml);
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to add engineering parameter", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        public void DeleteEngineeringParameter(string viewId, string parameterXml)
        {
            try
            {
                // Like the add path, the XML goes unchanged to UiDataProvider.
                _uiDataProvider.DeleteEngineeringParameter(viewId, parameterXml);
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to delete engineering parameter", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        public void TriggerAction(string viewId, string parameterId, int actionId)
        {
            try
            {
                // actionId is forwarded unchanged, and the proxy does not check it.
                _uiDataProvider.TriggerAction(viewId, parameterId, actionId);
            }
            catch (System.Exception ex)
            {
                // This message matches the one in SetEngineeringValue, so log entries from the two
                // methods look the same.
                var fxmException = new FxmException("Failed to set engineering value", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        public string GetLayoutDescription()
        {
            try
            {
                // Comes from the topology-only provider built in the constructor.
                return _uiStructureProvider.GetLayoutDescription();
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to get layout description", ex);
                FxmExceptionHandler.LogException(fxmException);
                return "";
            }
        }

        public string GetWatchDogAndHoldupTime()
        {
            try
            {
                // The current task name is used as the tag suffix, as in "_<index>", so this reads
                // the watchdog and hold-up time parameters of that task.
                var tagSuffix = _configurationController.CetControlInterfaceHandler.GetSingleEntryPointHandler()
                    .GetCurrentTask().Name;// "_<index>"
                const string watchDogTagPrefix = "Watchdog";
                // For example, a task named "_2" gives the tags "Watchdog_2" and
                // "ParameterHoldUpTime_2".
                var watchDogTag = watchDogTagPrefix + tagSuffix;
                string watchDog = _uiDataProvider.GetEthernetIoParameterValue(watchDogTag);
                const string holdUpTimeTagPrefix = "ParameterHoldUpTime";
                var holdUpTimeTag = holdUpTimeTagPrefix + tagSuffix;
                // Both reads sit in one try block, so if either fails, or there is no current
                // task, neither value is returned and the result is "".
                string holdUpTime = _uiDataProvider.GetEthernetIoParameterValue(holdUpTimeTag);
                // The result is "<watchdog>,<holdUpTime>". An empty string means reading failed.
                return watchDog + "," + holdUpTime;
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to get watch dog and holdup time.", ex);
                FxmExceptionHandler.LogException(fxmException);
                return "";
            }
        }

        /// <summary>
        /// Always builds page 4. If no slave matches the id, it returns null rather than an empty
        /// string.
        /// </summary>
        public string GetVariablesInfo(string slaveDeviceId)
        {
            try
            {
                // Starts as null so that a missing slave returns null, which is distinct from the
                // "" returned on an exception.
                string variablesInfo = null;
                var slaveDevice = GetSlaveDevice(slaveDeviceId);
                if (slaveDevice != null)
                {
                    // The page number is fixed here, while GetVariablesInfoByPage lets the caller
                    // choose it.
                    variablesInfo = _variableEditorDataProvider.BuildVariableEditorViewData(slaveDevice, 4);
                }
                return variablesInfo;
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to get variable data", ex);
                FxmExceptionHandler.LogException(fxmException);
                return "";
            }
        }

        /// <summary>
        /// Same rules as GetVariablesInfo. pageId is passed through unchecked, a missing slave
        /// gives null, and an exception gives "".
        /// </summary>
        public string GetVariablesInfoByPage(string slaveDeviceId, int pageId)
        {
            try
            {
                string variablesInfo = null;
                var slaveDevice = GetSlaveDevice(slaveDeviceId);
                if (slaveDevice != null)
                {
                    variablesInfo = _variableEditorDataProvider.BuildVariableEditorViewData(slaveDevice, pageId);
                }
                return variablesInfo;
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to get variable data", ex);
                FxmExceptionHandler.LogException(fxmException);
                return "";
            }
        }

        public void AddVariables(string slaveDeviceId, string variableInfoXml)
        {
            try
            {
                // A null parse result ends the call without logging, so malformed or empty XML is
                // ignored silently.
                var variablePageInfo = _variableEditorDataProvider.ParseVariableInfoXml(variableInfoXml);
                if (variablePageInfo == null)
                {
                    return;
                }
                // An unknown slave id also returns silently, and no variables are added.
                var slaveDevice = GetSlaveDevice(slaveDeviceId);
                if (slaveDevice != null)
                {
                    // New and edited variables have their IO signal names validated, and the
                    // validator's result replaces the parsed page info. Deletes and root name
                    // edits skip this check.
                    variablePageInfo = _signalNamingValidator.ValidateIoSignalNames(variablePageInfo, slaveDevice);
                    // Receives the validator's output, not the page info that was parsed.
                    slaveDevice.VariableEditorController.AddVariables(variablePageInfo);
                }
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to add variable", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        /// <summary>
        /// No name validation happens here, because deleting creates no new signal names.
        /// </summary>
        public void DeleteVariables(string slaveDeviceId, string variableInfoXml)
        {
            try
            {
                var variablePageInfo = _variableEditorDataProvider.ParseVariableInfoXml(variableInfoXml);
                if (variablePageInfo == null)
                {
                    return;
                }
                var slaveDevice = GetSlaveDevice(slaveDeviceId);
                if (slaveDevice != null)
                {
                    // Runs only when both the parse and the slave lookup succeed.
                    slaveDevice.VariableEditorController.DeleteVariables(variablePageInfo);
                }
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to delete variable", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        public void EditVariables(string slaveDeviceId, string variableInfoXml)
        {
            try
            {
                var variablePageInfo = _variableEditorDataProvider.ParseVariableInfoXml(variableInfoXml);
                if (variablePageInfo == null)
                {
                    return;
                }
                var slaveDevice = GetSlaveDevice(slaveDeviceId);
                if (slaveDevice != null)
                {
                    // Same validation as AddVariables, so edited names face the same checks as new
                    // ones.
                    variablePageInfo = _signalNamingValidator.ValidateIoSignalNames(variablePageInfo, slaveDevice);
                    slaveDevice.VariableEditorController.EditVariables(variablePageInfo);
                }
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to edit variable", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        /// <summary>
        /// Only the root name is changed here, so the signal name validator is not consulted.
        /// </summary>
        public void EditDefaultRootName(string slaveDeviceId, string variableInfoXml)
        {
            try
            {
                var variablePageInfo = _variableEditorDataProvider.ParseVariableInfoXml(variableInfoXml);
                if (variablePageInfo == null)
                {
                    return;
                }
                var slaveDevice = GetSlaveDevice(slaveDeviceId);
                if (slaveDevice != null)
                {
                    slaveDevice.VariableEditorController.EditDefaultRootName(variablePageInfo);
                }
            }
            catch (System.Exception ex)
            {
                var fxmException = new FxmException("Failed to edit default root name", ex);
                FxmExceptionHandler.LogException(fxmException);
            }
        }

        /// <summary>
        /// Matches by the VariableEditorController id, not the device id. If the id appears more
        /// than once, the last match wins. If nothing matches, or on an exception, it returns null.
        /// </summary>
        private SlaveDeviceModel GetSlaveDevice(string slaveDeviceId)
        {
            try
            {
                SlaveDeviceModel slaveDevice = null;
                // The loop never breaks early, so every device is visited even after a match.
                foreach (SlaveDeviceModel currentSlaveDevice in
                    _configurationParameterModel.TopologyConfiguration.SlaveDevices)
                {
                    if (currentSlaveDevice.VariableEditorController.Id.Equals(slaveDeviceId))
                    {
                        slaveDevice = currentSlaveDevice;
                    }
                }
                return slaveDevice;
            }
            catch (System.Exception ex)
            {
                // Because this logs and returns null, callers treat a lookup failure as "no such
                // slave". Their own catch blocks never run for it, so GetVariablesInfo returns
                // null here, not "".
                var fxmException = new FxmException("Failed to get slave device", ex);
                FxmExceptionHandler.LogException(fxmException);
                return null;
            }
        }
    }
}
