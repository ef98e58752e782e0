/*
 * Enumerates action states; Default is 0 and each later member counts up by one.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities
{
    public enum ActionStates
    {
        Default=0,
        Import,
        SetCetParameters,
        LoadPersistence,
        Initialize,
        UiCommit,
        SetDefaultName
    }
}
