/*
 * Registers change rules on the Ethernet I/O parameter model so that task timing values are
 * recomputed whenever their inputs change. InitializeParameterRules links the profile and
 * task-selection parameters, then gives each task subgroup rules that rebuild its two RPI values
 * and its hold-up time from profile, period, watchdog and cyclic flag, and finally initializes the
 * model and switches the rules on. The RPI updaters pass the current values and the CIP connection
 * count to RpiCalculator and write its result back as value, default and limits. Per-task
 * parameter IDs are built by appending the subgroup ID to fixed prefixes, which lets rules be
 * added or removed by task name later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.Rules;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation;
using TORBEVEX.Exceptions;

namespace TORBEVEX.ConfigurationController.Cet
{
    public class CetParameterRuleHandler
    {
        private readonly ConfigurationController _configurationController;
        /// <summary>
        /// Fetched once in the constructor, so every rule registered and run by this handler works
        /// on this one model instance.
        /// </summary>
        private readonly EthernetIoModel _ethernetIoModel;
        private readonly IUiUpdateService _uiUpdateService;

        private readonly IDtmNotification _dtmNotification;

        public CetParameterRuleHandler(ConfigurationController configurationController, IUiUpdateService uiUpdateService, IDtmNotification dtmNotification)
        {
            _configurationController = configurationController;
            _uiUpdateService = uiUpdateService;
            _dtmNotification = dtmNotification;
            _ethernetIoModel = configurationController.ConfigurationModel.EipNetworkSettings.GetEthernetIoModel();
        }
        
        public void InitializeParameterRules()
        {
            var plcProfileParameter = _ethernetIoModel.GetParameter("ParameterProfile");
            var taskSelectParameter = _ethernetIoModel.GetParameter("ParameterTask");
            
            // A change to the profile value re-runs SelectedTaskUpdater against the task-selection
            // value.
            _ethernetIoModel.AddParameterReferenceRule(plcProfileParameter.Id, (ushort)ParameterPropertyId.Value, taskSelectParameter.Id, (ushort)ParameterPropertyId.Value, SelectedTaskUpdater);
            // The task-selection value change targets its own SelectedValueText property, but the
            // updater only refreshes the UI.
            _ethernetIoModel.AddParameterReferenceRule(taskSelectParameter.Id, (ushort)ParameterPropertyId.Value, taskSelectParameter.Id, (ushort)ParameterPropertyId.SelectedValueText, SelectedTaskChangedUpdater);

            var taskGroup = _ethernetIoModel.GetGroup("GroupTask");
            // Every subgroup of the task group gets its RPI and hold-up time rules, whatever the
            // task.
            foreach (var taskSubGroup in taskGroup.GroupAccess.GetGroups(GetGroupOptions.All))
            {
                AddSubGroupRules(taskSubGroup, plcProfileParameter);
            }
            
            // Rules are registered first, then the model is initialized and only then are
            // parameter-reference and group-busy rules enabled; the add and remove methods below
            // do neither step.
            _ethernetIoModel.Initialize();
            _ethernetIoModel.EnableRules(EnableRulesFlags.EnableParameterReferenceRules | EnableRulesFlags.EnableGroupBusyReferenceRules);
        }

        public void AddPersistenceTaskRules()
        {
            var plcProfileParameter = _ethernetIoModel.GetParameter("ParameterProfile");
            var taskGroup = _ethernetIoModel.GetGroup("GroupTask");
            // Adds subgroup rules for every task subgroup except the one whose ID equals the
            // PersistenceTask enum name; unlike InitializeParameterRules, it does not initialize
            // the model or enable rules.
            foreach (var taskSubGroup in taskGroup.GroupAccess.GetGroups(GetGroupOptions.All).Where((subTaskGroup) => (subTaskGroup.Id != PlcTaskType.PersistenceTask.ToString())))
            {
                AddSubGroupRules(taskSubGroup, plcProfileParameter);
            }
        }
        
        public void AddSpecificTaskRules(string taskName)
        {
            // Any failure, such as a lookup that throws, is wrapped in FxmException and logged,
            // not rethrown, so the caller gets no failure signal.
            try
            {
                var plcProfileParameter = _ethernetIoModel.GetParameter("ParameterProfile");
                var taskGroup = _ethernetIoModel.GetGroup("GroupTask");

                var taskSubGroup = taskGroup.GroupAccess.GetGroup(taskName);
                AddSubGroupRules(taskSubGroup, plcProfileParameter);
            }
            catch (Exception ex)
            {
                var exception = new FxmException("Failed to add specific task rules", ex);
                FxmExceptionHandler.LogException(exception);
            }
        }
        
        /// <summary>
        /// Removes only the rules that target this task's hold-up time and two RPI parameters,
        /// which are all the rules AddSubGroupRules attaches; the profile and task-selection rules
        /// stay. Failures are logged, not rethrown.
        /// </summary>
        public void RemoveSpecificTaskRules(string taskName)
        {
            try
            {
                _ethernetIoModel.RemoveReferenceRulesByTargetParameter("ParameterHoldUpTime" + taskName);
                _ethernetIoModel.RemoveReferenceRulesByTargetParameter("ParameterRpiT2O" + taskName);
                _ethernetIoModel.RemoveReferenceRulesByTargetParameter("ParameterRpiO2T" + taskName);
            }
            catch (Exception ex)
            {
                var exception = new FxmException("Failed to remove task rules", ex);
                FxmExceptionHandler.LogException(exception);
            }
        }

        private void AddSubGroupRules(IParameterGroup taskGroup, IParameter currentProfile)
        {
            // IDs are the fixed prefix plus the subgroup ID, so a subgroup with ID "T1" yields
            // "PeriodT1", "WatchdogT1", "ParameterHoldUpTimeT1" and so on.
            var periodParameter = taskGroup.ParameterAccess.GetParameter("Period" + taskGroup.Id);
            var watchdogParameter = taskGroup.ParameterAccess.GetParameter("Watchdog" + taskGroup.Id);
            var holdupTimeParameter = taskGroup.ParameterAccess.GetParameter("ParameterHoldUpTime" + taskGroup.Id);
            var rpiT2OParameter = taskGroup.ParameterAccess.GetParameter("ParameterRpiT2O" + taskGroup.Id);
            var rpiO2TParameter = taskGroup.ParameterAccess.GetParameter("ParameterRpiO2T" + taskGroup.Id);
            var cyclicParameter = taskGroup.ParameterAccess.GetParameter("IsCyclic" + taskGroup.Id);

            // Each RPI target gets exactly four sources (profile, period, watchdog, cyclic flag)
            // and the opposite RPI parameter as state, which the updaters read as their fifth
            // input and which explains their check for at least four references.
            _ethernetIoModel.AddParameterReferenceRule(currentProfile.Id, (ushort)ParameterPropertyId.Value, rpiT2OParameter.Id, (ushort)ParameterPropertyId.Value, RpiT2OParaUpdater, rpiO2TParameter);
            _ethernetIoModel.AddParameterReferenceRule(periodParameter.Id, (ushort)ParameterPropertyId.Value, rpiT2OParameter.Id, (ushort)ParameterPropertyId.Value, RpiT2OParaUpdater, rpiO2TParameter);
            _ethernetIoModel.AddParameterReferenceRule(watchdogParameter.Id, (ushort)ParameterPropertyId.Value, rpiT2OParameter.Id, (ushort)ParameterPropertyId.Value, RpiT2OParaUpdater, rpiO2TParameter);
            _ethernetIoModel.AddParameterReferenceRule(cyclicParameter.Id, (ushort)ParameterPropertyId.Value, rpiT2OParameter.Id, (ushort)ParameterPropertyId.Value, RpiT2OParaUpdater, rpiO2TParameter);
            
            _ethernetIoModel.AddParameterReferenceRule(currentProfile.Id, (ushort)ParameterPropertyId.Value, rpiO2TParameter.Id, (ushort)ParameterPropertyId.Value, RpiO2TParaUpdater, rpiT2OParameter);
            _ethernetIoModel.AddParameterReferenceRule(periodParameter.Id, (ushort)ParameterPropertyId.Value, rpiO2TParameter.Id, (ushort)ParameterPropertyId.Value, RpiO2TParaUpdater, rpiT2OParameter);
            _ethernetIoModel.AddParameterReferenceRule(watchdogParameter.Id, (ushort)ParameterPropertyId.Value, rpiO2TParameter.Id, (ushort)ParameterPropertyId.Value, RpiO2TParaUpdater, rpiT2OParameter);
            _ethernetIoModel.AddParameterReferenceRule(cyclicParameter.Id, (ushort)ParameterPropertyId.Value, rpiO2TParameter.Id, (ushort)ParameterPropertyId.Value, RpiO2TParaUpdater, rpiT2OParameter);

            // Hold-up time depends only on period, watchdog and cyclic flag, not on the profile,
            // though its updater reads only the watchdog.
            _ethernetIoModel.AddParameterReferenceRule(periodParameter.Id, (ushort)ParameterPropertyId.Value, holdupTimeParameter.Id, (ushort)ParameterPropertyId.Value, HoldUpTimeUpdater);
            _ethernetIoModel.AddParameterReferenceRule(watchdogParameter.Id, (ushort)ParameterPropertyId.Value, holdupTimeParameter.Id, (ushort)ParameterPropertyId.Value, HoldUpTimeUpdater);
            _ethernetIoModel.AddParameterReferenceRule(cyclicParameter.Id, (ushort)ParameterPropertyId.Value, holdupTimeParameter.Id, (ushort)ParameterPropertyId.Value, HoldUpTimeUpdater);
        }
        
        private void HoldUpTimeUpdater(PropertyChangedInfo propertyChangedInfo,
            IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            // Reuses the list when the framework already passes one, so the sequence is not
            // enumerated twice.
            var referencingParameterList = referencingParameters as IList<IParameter> ?? referencingParameters.ToList();
            IntOfflineParameter watchdogParameter = GetParameter(referencingParameterList, "Watchdog") as IntOfflineParameter;

            if (watchdogParameter != null)
            {
                // Hold-up time is four times the watchdog, capped at 4999: watchdog 1000 gives
                // 4000, while watchdog 1250 gives 5000, which is not below 5000, so 4999 is used.
                // Value, default and maximum are always set to the same number.
                if (watchdogParameter.Value * 4 >= 5000)
                {
                    targetParameter.SetProperty((ushort)ParameterPropertyId.Value, 4999);
                    targetParameter.SetProperty((ushort)ParameterPropertyId.DefaultValue, 4999);
                    targetParameter.SetProperty((ushort)ParameterPropertyId.MaximumValue, 4999);
                }
                else
                {
                    targetParameter.SetProperty((ushort)ParameterPropertyId.Value, 4 * watchdogParameter.Value);
                    targetParameter.SetProperty((ushort)ParameterPropertyId.DefaultValue, 4 * watchdogParameter.Value);
                    targetParameter.SetProperty((ushort)ParameterPropertyId.MaximumValue, 4 * watchdogParameter.Value);
                }
            }
        }
        
        private void RpiT2OParaUpdater(PropertyChangedInfo propertyChangedInfo,
                IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            var referencingParameterList = referencingParameters as IList<IParameter> ?? referencingParameters.ToList();

            // Fewer than the four registered sources means the inputs are incomplete, so nothing
            // is recalculated.
            if (referencingParameterList.Count() < 4)
                return;
            
            // Lookups match by substring, so each source is found by its ID prefix regardless of
            // the task suffix.
            EnumerationOfflineParameter profileParameter = GetParameter(referencingParameterList, "ParameterProfile") as EnumerationOfflineParameter;
            IntOfflineParameter periodParameter = GetParameter(referencingParameterList, "Period") as IntOfflineParameter;
            IntOfflineParameter watchdogParameter = GetParameter(referencingParameterList, "Watchdog") as IntOfflineParameter;
            BoolOfflineParameter isCyclicParameter = GetParameter(referencingParameterList, "IsCyclic") as BoolOfflineParameter;
            IntOfflineParameter rpiO2TParameter = state as IntOfflineParameter;
            
            IntOfflineParameter rpiT2OParameter = targetParameter as IntOfflineParameter;
            
            // If any input is missing or of an unexpected parameter type, the target is left
            // unchanged.
            if (profileParameter != null && periodParameter != null && watchdogParameter != null && rpiT2OParameter != null && isCyclicParameter != null && rpiO2TParameter != null)
            {
                // A zero period or watchdog falls back to that parameter's default;
                // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535.
                var taskMap = new PlcTask
                {
                    Period = Convert.ToUInt16(periodParameter.Value != 0 ? periodParameter.Value : periodParameter.DefaultValue),
                    WatchDog = Convert.ToUInt16(watchdogParameter.Value != 0 ? watchdogParameter.Value : watchdogParameter.DefaultValue),
                    IsCyclic = isCyclicParameter.Value,
                    RpiO2T = new Rpi {Value = rpiO2TParameter.Value}
                };
                // The calculation depends on how many CIP connections the process data currently
                // holds.
                var connectionCount = _configurationController.ProcessData.CipConnections.Count;

                // The current value, default and limits are handed to the calculator so it can
                // start from the existing state.
                var rpiT2OParam = new Rpi
                {
                    Value = rpiT2OParameter.Value,
                    DefaultValue = rpiT2OParameter.DefaultValue,
                    MinValue = rpiT2OParameter.MinimumValue,
                    MaxValue = rpiT2OParameter.MaximumValue,
                    IsT2O = true
                };
                
                var rpiCalculator = new RpiCalculator(taskMap, connectionCount, rpiT2OParam, _dtmNotification);

                var selectedProfile = (DtmProfileType)profileParameter.SelectedEntry.Value;

                var calculatedRpi = rpiCalculator.CalculateT2ORpi(selectedProfile);
                // Only the OEM profile lets the user edit the RPI; any other profile makes the
                // calculated value read-only.
                rpiT2OParameter.IsEditable = selectedProfile == DtmProfileType.OEM;
                rpiT2OParameter.Value = calculatedRpi.Value;
                rpiT2OParameter.DefaultValue = calculatedRpi.DefaultValue;
                rpiT2OParameter.MinimumValue = calculatedRpi.MinValue;
                rpiT2OParameter.MaximumValue = calculatedRpi.MaxValue;
            }
        }

        /// <summary>
        /// Mirror of RpiT2OParaUpdater for the O→T direction: the T→O parameter arrives as state
        /// and CalculateO2TRpi produces the result.
        /// </summary>
        private void RpiO2TParaUpdater(PropertyChangedInfo propertyChangedInfo,
                IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            var referencingParameterList = referencingParameters as IList<IParameter> ?? referencingParameters.ToList();

            if (referencingParameterList.Count() < 4)
                return;
            
            EnumerationOfflineParameter profileParameter = GetParameter(referencingParameterList, "ParameterProfile") as EnumerationOfflineParameter;
            IntOfflineParameter periodParameter = GetParameter(referencingParameterList, "Period") as IntOfflineParameter;
            IntOfflineParameter watchdogParameter = GetParameter(referencingParameterList, "Watchdog") as IntOfflineParameter;
            BoolOfflineParameter isCyclicParameter = GetParameter(referencingParameterList, "IsCyclic") as BoolOfflineParameter;
            IntOfflineParameter rpiT2OParameter = state as IntOfflineParameter;
            
            IntOfflineParameter rpiO2TParameter = targetParameter as IntOfflineParameter;
            
            // Same all-inputs-present rule as the T→O updater; otherwise the target stays
            // untouched.
            if (profileParameter != null && periodParameter != null && watchdogParameter != null && rpiO2TParameter != null && isCyclicParameter != null && rpiT2OParameter != null)
            {
                var taskMap = new PlcTask
                {
                    Period = Convert.ToUInt16(periodParameter.Value != 0 ? periodParameter.Value : periodParameter.DefaultValue),
                    WatchDog = Convert.ToUInt16(watchdogParameter.Value != 0 ? watchdogParameter.Value : watchdogParameter.DefaultValue),
                    IsCyclic = isCyclicParameter.Value,
                    RpiT2O = new Rpi {Value = rpiT2OParameter.Value}
                };
                
                var connectionCount = _configurationController.ProcessData.CipConnections.Count;

                var rpiO2TParam = new Rpi
                {
                    Value = rpiO2TParameter.Value,
                    DefaultValue = rpiO2TParameter.DefaultValue,
                    MinValue = rpiO2TParameter.MinimumValue,
                    MaxValue = rpiO2TParameter.MaximumValue,
                    IsT2O = false
                };
                
                var rpiCalculator = new RpiCalculator(taskMap, connectionCount, rpiO2TParam, _dtmNotification);

                var selectedProfile = (DtmProfileType)profileParameter.SelectedEntry.Value;

                var calculatedRpi = rpiCalculator.CalculateO2TRpi(selectedProfile);
                // Editability follows the profile exactly as for T→O, so both RPIs lock and unlock
                // together.
                rpiO2TParameter.IsEditable = selectedProfile == DtmProfileType.OEM;
                rpiO2TParameter.Value = calculatedRpi.Value;
                rpiO2TParameter.DefaultValue = calculatedRpi.DefaultValue;
                rpiO2TParameter.MinimumValue = calculatedRpi.MinValue;
                rpiO2TParameter.MaximumValue = calculatedRpi.MaxValue;
            }
        }
        
        private void SelectedTaskUpdater(PropertyChangedInfo propertyChangedInfo,
            IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            // The changed parameter is read from the change info, not from the referencing list,
            // because this rule has the profile as its only source.
            EnumerationOfflineParameter profileParameter = propertyChangedInfo.Parameter as EnumerationOfflineParameter;
            if (profileParameter != null)
            {
                var selectedProfile = profileParameter.SelectedEntry.Value;

                // Selecting the Mast profile resets the task selection to value 0; other profiles
                // leave it as it is.
                if (selectedProfile == (int)DtmProfileType.Mast)
                {
                    targetParameter.SetProperty((ushort)ParameterPropertyId.Value,0);
                }
            }
        }
        
        private void SelectedTaskChangedUpdater(PropertyChangedInfo propertyChangedInfo,
            IEnumerable<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            // Only asks the UI to refresh, passing code 111 and an empty string; no parameter is
            // modified.
            _uiUpdateService.OnUpdateUi(111,"");
        }

        private IParameter GetParameter(IEnumerable<IParameter> referencingParameters, string parameterIdPrefix)
        {
            // Returns the first parameter whose ID contains the prefix, or null; if several IDs
            // contain it, the order of the referencing list decides.
            return referencingParameters.FirstOrDefault((referencingParameter) => referencingParameter.Id.Contains(parameterIdPrefix));
        }
    }
}
