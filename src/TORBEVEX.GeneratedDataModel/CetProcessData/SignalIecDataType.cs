namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// IEC 61131-3 data type of a signal.
    /// </summary>
    public enum SignalIecDataType
    {
        BOOL
    }
}
