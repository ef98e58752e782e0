/*
 * Validates and resets IO variable names on slave device IO models. AddValidations registers a
 * post-validation on each IO model's variable-name parameter and passes the matching default-name
 * parameter as its state. The validator accepts a name that equals the default or that the naming
 * handler accepts. It is skipped while the shared ActionState reports import, persistence load,
 * initialization or default-name reset. TriggerAction with id 0 sets the reset state around
 * InitializeVariableName, so the reset's own write is not validated.
 */
using System;
using System.Collections.Generic;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.Exceptions;
using TORBEVEX.Interop.Interfaces;
using SydaRio.DtmManager.Parameter.Types;
using SydaRio.DtmManager.Parameter.Rules;
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.ParameterAccess;
using TORBEVEX.ConfigurationController.IntegrationEntities.Modification;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    /// <summary>
    /// Slave device iO ui connector.
    /// </summary>
    internal class SlaveDeviceIoUiConnector : BaseUiConnector, IActionHandler
    {
        private readonly IoModel _ioModel;
        private readonly ICetControlIoNamingHandler _cetControlIoNamingHandler;
        private readonly ActionState _actionState;
        private readonly ModificationManager _modificationManager;

        public SlaveDeviceIoUiConnector(IoModel ioModel, UserRoleProvider userRoleProvider, ICetControlIoNamingHandler cetControlIoNamingHandler, ActionState actionState, ModificationManager modificationManager)
            : base(ioModel, userRoleProvider)
        {
            _ioModel = ioModel;
            _cetControlIoNamingHandler = cetControlIoNamingHandler;
            _actionState = actionState;
            _modificationManager = modificationManager;
        }

        /// <summary>
        /// Add validation rule for the IO variable name.
        /// </summary>
        public void AddValidations()
        {
            // Covers only this connector's own IO model; the ITopology overload covers every slave
            // device's IO model instead.
            AddValidations(_ioModel);
        }

        /// <summary>
        /// Add validation rule for the IO variable name.
        /// </summary>
        /// <remarks>The IO variable name contains the IO device ID. </remarks>
        /// <param name="topology"></param>
        public void AddValidations(ITopology topology)
        {
            foreach (SlaveDeviceModel slaveDeviceModel in topology.SlaveDevices)
            {
                AddValidations(slaveDeviceModel.IoModel);
            }
        }

        /// <summary>
        ///  IO Init Default methods 
        /// </summary>
        /// <param name="parameterId"></param>
        /// <param name="actionId"></param>
        public void TriggerAction(string parameterId, int actionId)
        {
            // Only action id 0 is handled; any other id does nothing.
            switch(actionId)
            {
                case 0:         // InitializeVariableName does not take parameters, parameterId and actionId are not used in this method.
                    // Afterwards the state is set to Default, not back to whatever it was before
                    // the call.
                    _actionState.SetActionState(ActionStates.SetDefaultName);
                    InitializeVariableName();
                    _actionState.SetActionState(ActionStates.Default);
                    break;
            }
        }

        private void AddValidations(IoModel ioModel)
        {
            // Parameter ids are the prefix plus the model Id, e.g. Id 3 gives
            // ParameterVariableName3; a model without that parameter gets no validation.
            IParameter variableParam = ioModel.GetParameter("ParameterVariableName" + ioModel.Id);

            if (variableParam != null)
            {
                // The rule runs after the Value property of the variable-name parameter changes,
                // and the default-name parameter lookup result is handed to the validator as its
                // state.
                ioModel.AddParameterPostValidation(variableParam.Id, (ushort)ParameterPropertyId.Value, variableParam.Id,
                    VariableNameValidateAction, ioModel.GetParameter("ParameterDefaultName" + ioModel.Id));
            }
        }

        private void VariableNameValidateAction(PropertyChangedInfo propertyChangedInfo,
            IList<IParameter> referencingParameters, IParameter targetParameter, object state)
        {
            try
            {
                // skip validation during these actions
                if (ActionStates.Import == _actionState.GetActionState() ||
                    ActionStates.LoadPersistence == _actionState.GetActionState() ||
                    ActionStates.Initialize == _actionState.GetActionState() ||
                    ActionStates.SetDefaultName == _actionState.GetActionState())
                    return;

                var defaultNameParameter = state as StringOfflineParameter;
                var variableNameParameter = targetParameter as StringOfflineParameter;
                if (variableNameParameter != null)
                {
                    // A name equal to the default is accepted without asking the naming handler,
                    // so the default stays valid even if the handler would reject it.
                    if (variableNameParameter.Value.Equals(defaultNameParameter.Value) ||
                        _cetControlIoNamingHandler.IsValidVariableName(variableNameParameter.Value))
                    {
                        variableNameParameter.IsValid = true;
                        variableNameParameter.ValidationError = null;
                    }
                    else
                    {
                        variableNameParameter.IsValid = false;
                        variableNameParameter.ValidationError = T("ERROR_CONFIG_IO_VARIABLE_NAME_INVALID");
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including one from the naming handler, is replaced by an
                // FxmException, and the caught exception is not attached.
                throw new FxmException("Failed to validate variable name.");
            }
        }

        private void InitializeVariableName()
        {
            try
            {
                // Works through the working copy's parameter access, so the reset is applied to
                // the working copy.
                var defaultNameParameter = _ioModel.GetWorkingCopy().ParameterAccess.GetParameter("ParameterDefaultName" + _ioModel.Id) as StringOfflineParameter;
                if (defaultNameParameter != null)
                {
                    var defaultName = defaultNameParameter.Value;
                    var variableNameParameter = _ioModel.GetWorkingCopy().ParameterAccess.GetParameter("ParameterVariableName" + _ioModel.Id) as StringOfflineParameter;
                    // The value and both flags change only when the current name differs from the
                    // default.
                    if (variableNameParameter != null && !variableNameParameter.Value.Equals(defaultNameParameter.Value))
                    {
                        variableNameParameter.SetValue(defaultName);
                        // need to allow notifying cet item changed when the variable name is the same default name
                        _ioModel.NotifiedSystemModifiedVariableName = false;
                        // Set only when this reset actually wrote a new value.
                        _ioModel.VariableNameResetToDefault = true;
                    }

                    // Raised whenever the default-name parameter exists, even if the name already
                    // matched and nothing was written.
                    _modificationManager.InternalNotifyCetDataChanged(IncrementalModificationSource.VariableName);
                }
            }
            catch (Exception)
            {
                throw new FxmException("Failed to initialize the variable name");
            }
        }
    }
}
