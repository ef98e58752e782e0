namespace TORBEVEX.PrmFileGenerator
{
    /// <summary>
    /// Ids of the sections of the PRM image, written as a ushort before each section.
    /// </summary>
    public enum PrmSectionId : ushort
    {
        ControlParameters = 1,
        Task = 2,
        Profile = 3,
        ExtendParameters = 4,
        Snmp = 5,
        Security = 6,
        Ntp = 7,
        DtmInformation = 8,
        ProcessData = 9,
        HeadBus = 10
    }
}
