namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// Kind of a PLC task. Task and MasterTask are other names of the master task Mast.
    /// </summary>
    public enum PlcTaskType
    {
        Mast = 0,
        Task = Mast,
        MasterTask = Mast,
        Fast = 1,
        PlcTask = 2,
        PersistenceTask = 3
    }
}
