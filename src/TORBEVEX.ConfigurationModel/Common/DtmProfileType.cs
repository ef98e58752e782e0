namespace TORBEVEX.ConfigurationModel.Common
{
    /// <summary>
    /// The CET profile ids the DTM knows (the same numbers as GeneratedDataModel.CetDtmProfile.ProfileID).
    /// Mast is the DIMR profile, which allows the master task only; IO is the CIMR profile. The module supports
    /// these two; OEM and BmeChilledWater are accepted only when the settings accept any profile.
    /// </summary>
    public enum DtmProfileType
    {
        Mast = 0x20,
        DIMR = Mast,
        Dimr = Mast,

        IO = 0x04,
        CIMR = IO,

        OEM = 0x40,

        BmeChilledWater = 0x08
    }
}
