namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// Direction of an assembly.
    /// </summary>
    public enum AssemblyChannelType
    {
        INPUT,
        OUTPUT
    }
}
