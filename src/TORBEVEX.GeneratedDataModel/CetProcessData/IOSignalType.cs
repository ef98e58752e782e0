namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// Direction of an I/O block.
    /// </summary>
    public enum IOSignalType
    {
        INPUT,
        OUTPUT
    }
}
