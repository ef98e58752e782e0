namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// What happened to the object of an action list.
    /// </summary>
    public enum ActionType
    {
        Added,
        Deleted,
        Modified
    }
}
