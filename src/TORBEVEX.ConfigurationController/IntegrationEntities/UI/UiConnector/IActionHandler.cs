/*
 * Declares a handler that triggers an action by parameter ID and numeric action ID.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    public interface IActionHandler
    {
        void TriggerAction(string parameterId, int actionId);
    }
}
