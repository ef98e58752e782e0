namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// What an action does to its target.
    /// </summary>
    public enum ActionType
    {
        Create,
        Change,
        Delete
    }
}
