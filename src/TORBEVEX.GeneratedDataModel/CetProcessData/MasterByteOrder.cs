namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// Byte order of the module's data.
    /// </summary>
    public enum MasterByteOrder
    {
        MOTOROLA_LITTLE
    }
}
