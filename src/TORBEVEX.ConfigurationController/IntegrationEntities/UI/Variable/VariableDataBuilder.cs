/*
 * Builds the view-data string for a slave device's variable editor. BuildVariableEditorViewData
 * goes through CreateControlDataForView, which serializes the chosen variable pages with
 * FxmXmlSerializer. It passes them to ViewDataBuilder together with the editor ID, the dirty flag
 * and an enabled flag. Initialize must run first, because IsEnabled reads the user role from the
 * provider stored there.
 */
using System.Collections.Generic;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.Variable
{
    internal class VariableDataBuilder
    {
        /// <summary>
        /// Set only by Initialize and null until then.
        /// </summary>
        private UserRoleProvider _userRoleProvider;

 

        public void Initialize(UserRoleProvider userRoleProvider)
        {
            _userRoleProvider = userRoleProvider;
        }

        public string BuildVariableEditorViewData(SlaveDeviceModel slaveDevice,int pageId)
        {
            return CreateControlDataForView(slaveDevice, pageId);
        }

        private string BuildVariableViewData(SlaveDeviceModel slaveDevice,int pageId)
        {
            var variablePageInfo = new List<VariablePageInfo>();

            VariablePageInfo tmpPageInfo;

            // pageId 0 to 3 selects a single page (0 A100, 1 A200, 2 A300, 3 A400). Any value
            // above 3 selects all four in that order, and a negative value selects none, so an
            // empty list is serialized.
            if (pageId > 3 || pageId == 0)
            {
                tmpPageInfo =
                    slaveDevice.VariableEditorController.GetVariablesInfo(
                        VariablePageType.VariablePageTypeA100);
                // A page the controller returns as null is skipped, so the list can hold fewer
                // pages than requested.
                if (tmpPageInfo != null)
                    variablePageInfo.Add(tmpPageInfo);
               
                
            }
            if (pageId > 3 || pageId == 1)
            {
                tmpPageInfo =
                    slaveDevice.VariableEditorController.GetVariablesInfo(
                        VariablePageType.VariablePageTypeA200);
                if (tmpPageInfo != null)
                    variablePageInfo.Add(tmpPageInfo);
            }
            if (pageId > 3 || pageId == 2)
            {
                tmpPageInfo =
                    slaveDevice.VariableEditorController.GetVariablesInfo(
                        VariablePageType.VariablePageTypeA300);
                if (tmpPageInfo != null)
                    variablePageInfo.Add(tmpPageInfo);
            }
            if (pageId > 3 || pageId == 3)
            {
                tmpPageInfo =
                    slaveDevice.VariableEditorController.GetVariablesInfo(
                        VariablePageType.VariablePageTypeA400);
                if (tmpPageInfo != null)
                    variablePageInfo.Add(tmpPageInfo);
            }
            
            var variableViewData = FxmXmlSerializer.Serialize(variablePageInfo);
            return variableViewData; 
        }

        private string CreateControlDataForView(SlaveDeviceModel slaveDevice, int pageId)
        {
            var selectedMode = slaveDevice.IoModel.ImportMode;
            // Only offline import mode allows the editor to be enabled.
            var isOfflineMode = (selectedMode == ImportMode.OfflineMode);

            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);
            return viewDataBuilder.GetViewData(
                slaveDevice.VariableEditorController.Id,
                BuildVariableViewData(slaveDevice,pageId),
                slaveDevice.VariableEditorController.VariablesModel.IsDirty,
                IsEnabled(isOfflineMode),
                "VariableEditor",
                null);
        }

        /// <summary>
        /// Returns controlEnabled for the Commissioning role and false for every other role. With
        /// the offline check above, this means the editor is enabled only when a commissioning user
        /// works in offline mode.
        /// </summary>
        private bool IsEnabled(bool controlEnabled)
        {
            bool isEnabled = false;
            var userRole = _userRoleProvider.GetUserRole();

            // devices with commissioned role is enabled if control is enabled
            if (userRole == UserRole.Commissioning)
            {
                isEnabled = true;
            }

            if (isEnabled)
            {
                return controlEnabled;
            }

            return false;
        }
    }
}
