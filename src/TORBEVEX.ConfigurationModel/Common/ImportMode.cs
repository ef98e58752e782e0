namespace TORBEVEX.ConfigurationModel.Common
{
    /// <summary>
    /// How the variables of a slave device are managed; in offline mode they are edited in the DTM.
    /// </summary>
    public enum ImportMode
    {
        OfflineMode = 0
    }
}
