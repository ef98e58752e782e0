/*
 * Declares the UI connection: it fetches a parameter description or view data as strings and sets
 * engineering values.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    public interface IUiConnector
    {
        string GetParameterDescription(string parameterId);
        string GetViewData();
        void SetEngineeringValue(string parameterId, string value);
    }
}
