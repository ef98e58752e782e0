namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// Data type of a process-image item. Named only by an alias in the process-image code; no value is used yet.
    /// </summary>
    public enum DataType
    {
    }
}
