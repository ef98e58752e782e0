/*
 * Declares a handler that adds or deletes a parameter, each given as an XML string.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    public interface IDynamicParamHandler
    {
        void AddParameter(string parameterInfoXml);
        void DeleteParameter(string parameterInfoXml);
    }
}
