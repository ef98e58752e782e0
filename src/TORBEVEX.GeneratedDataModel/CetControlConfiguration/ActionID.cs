namespace TORBEVEX.GeneratedDataModel.CetControlConfiguration
{
    /// <summary>
    /// Actions of a configuration: apply the module parameters.
    /// </summary>
    public enum ActionID
    {
        ApplyMdParams
    }
}
