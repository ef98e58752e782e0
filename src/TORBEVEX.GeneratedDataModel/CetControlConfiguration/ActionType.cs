namespace TORBEVEX.GeneratedDataModel.CetControlConfiguration
{
    /// <summary>
    /// Who asks for a configuration action.
    /// </summary>
    public enum ActionType
    {
        dtmRequest
    }
}
