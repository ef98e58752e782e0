namespace TORBEVEX.VariableEditor.UI
{
    /// <summary>
    /// The edit the variable editor reports in <see cref="VariableDataChangedEventArgs"/>.
    /// </summary>
    public enum ActionIds
    {
        Add,
        Edit,
        Delete,
        EditDefaultRootName
    }
}
