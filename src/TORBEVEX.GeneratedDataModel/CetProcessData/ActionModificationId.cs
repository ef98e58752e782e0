namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// What was modified: the task of the process image.
    /// </summary>
    public enum ActionModificationId
    {
        ProcessImageTask
    }
}
