/*
 * Supplies the Ethernet I/O settings to the UI as serialised view data. GetViewData reads the
 * starting mode, fallback strategy and task choice from the base view model's working copy. It
 * takes the RPI and hold-up time parameters from the task group selected by that task choice. It
 * also adds a task control whose choices shrink to Mast alone when the Mast profile is active. The
 * other methods return one parameter's description, or its value as text.
 */
using System;
using System.Collections.Generic;

using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.Interfaces.Base;
using SydaRio.DtmManager.Parameter.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types;

using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
   internal class EthernetIoUiConnector : BaseUiConnector
   {
      private readonly EthernetIoModel _ethernetIoModel;

      public EthernetIoUiConnector(EthernetIoModel ethernetIoModel, UserRoleProvider userRoleProvider) :
         base(ethernetIoModel, userRoleProvider)
      {
         _ethernetIoModel = ethernetIoModel;
      }

      public override string GetViewData()
      {
         var parameters = new List<IParameter>();

         IParameter startingMode = BaseViewModel.GetWorkingCopy().ParameterAccess.GetParameter("StartingMode");
         IParameter fallbackStrategy = BaseViewModel.GetWorkingCopy().ParameterAccess.GetParameter("FallbackStrategy");
         var parameterTaskParameter = BaseViewModel.GetWorkingCopy().ParameterAccess.GetParameter("ParameterTask") as EnumerationOfflineParameter;
         var selectedTaskGroup = _ethernetIoModel.GetSelectedTaskGroup(parameterTaskParameter);
         // Per-task parameter ids end with the group's Id, so each task group keeps its own RPI
         // and hold-up values.
         var parameterRpiT2O = selectedTaskGroup.ParameterAccess.GetParameter("ParameterRpiT2O" + selectedTaskGroup.Id);
         var parameterRpiO2T = selectedTaskGroup.ParameterAccess.GetParameter("ParameterRpiO2T" + selectedTaskGroup.Id);
         var parameterHoldUpTime = selectedTaskGroup.ParameterAccess.GetParameter("ParameterHoldUpTime" + selectedTaskGroup.Id);

         // Passed to CreateViewData as a single list in this order.
         parameters.Add(parameterRpiO2T);
         parameters.Add(parameterRpiT2O);
         parameters.Add(parameterHoldUpTime);
         parameters.Add(startingMode);
         parameters.Add(fallbackStrategy);

         var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);
         ViewDataInfo viewData = viewDataBuilder.CreateViewData(parameters, IsEnabled());

         var parameterProfileParameter = BaseViewModel.GetWorkingCopy().ParameterAccess.GetParameter("ParameterProfile") as EnumerationOfflineParameter;

         // The task control is added only when both enumerations exist; otherwise the view data
         // has no task control.
         if (parameterProfileParameter != null && parameterTaskParameter != null)
         {
            ControlDataInfo parameterTask = viewDataBuilder.GetControlDataInfo(parameterTaskParameter, IsEnabled());

            var profileType = (DtmProfileType)parameterProfileParameter.SelectedEntry.Value;

            if (profileType == DtmProfileType.Mast)
            {
               // RemoveAll drops every choice for which NotMastTask returns true; for example,
               // captions "Mast" and "Fast" leave only "Mast".
               parameterTask.ChoiceCollection.Choices.RemoveAll(NotMastTask);
            }

            viewData.ControlData.Add(parameterTask);
         }

         return FxmXmlSerializer.Serialize(viewData);
      }

      public override string GetParameterDescription(string parameterId)
      {
         IParameter parameter = _ethernetIoModel.GetActualParameter(parameterId);

         var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);
         string viewData = viewDataBuilder.GetViewData(parameter, IsEnabled());

         return viewData;
      }

      /// <summary>
      /// Returns an empty string when the lookup yields nothing that implements IValueProperties;
      /// otherwise it returns the value's ToString text.
      /// </summary>
      public string GetParameterValue(string parameterId)
      {
         IParameter parameter = _ethernetIoModel.ParameterAccess.GetParameter(parameterId);

         var valueHolder = parameter as IValueProperties;

         if (valueHolder == null)
         {
            return "";
         }

         return valueHolder.GetValue().ToString();
      }

      /// <summary>
      /// Compares the caption with "Mast" ignoring case, so "MAST" and "mast" both count as Mast
      /// and are kept.
      /// </summary>
      private static bool NotMastTask(ChoiceInfo taskChoice)
      {
         if (string.Compare(taskChoice.Caption, nameof(PlcTaskType.Mast), StringComparison.OrdinalIgnoreCase) != 0)
         {
            return true;
         }

         return false;
      }
   }
}
