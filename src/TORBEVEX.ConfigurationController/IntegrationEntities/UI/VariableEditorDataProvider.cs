/*
 * Internal facade over the variable editor's builder and analyzer. Initialize hands the user role
 * provider to the builder only; building view data and parsing variable info are forwarded
 * unchanged.
 */
using TORBEVEX.ConfigurationController.IntegrationEntities.UI.Variable;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI
{
    internal class VariableEditorDataProvider
    {
        #region Fields

        private readonly VariableDataAnalyzer _variableDataAnalyzer = new VariableDataAnalyzer();
        private readonly VariableDataBuilder _variableDataBuilder = new VariableDataBuilder();

        #endregion

        #region Methods

        public void Initialize(UserRoleProvider userRoleProvider)
        {
            _variableDataBuilder.Initialize(userRoleProvider);
        }

        public string BuildVariableEditorViewData(SlaveDeviceModel slaveDevice, int pageId)
        {
            // Delegates to the builder for one slave device and page id, and returns its string as
            // is.
            return _variableDataBuilder.BuildVariableEditorViewData(slaveDevice, pageId);
        }

        public VariablePageInfo ParseVariableInfoXml(string variableInfoXml)
        {
            // Delegates to the analyzer, turning the given string into a VariablePageInfo.
            return _variableDataAnalyzer.GetVariable(variableInfoXml);
        }

        #endregion
    }
}
