/*
 * Deserializes a control's XML string into VariablePageInfo through FxmXmlSerializer; the cast
 * throws InvalidCastException if another type comes back.
 */
using TORBEVEX.VariableEditor.DataModel;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.Variable
{
    class VariableDataAnalyzer
    {
        public VariablePageInfo GetVariable(string controlData)
        {
            var pageInfo = (VariablePageInfo)FxmXmlSerializer.Deserialize(typeof(VariablePageInfo), controlData);
            return pageInfo;
        }
    }
}
