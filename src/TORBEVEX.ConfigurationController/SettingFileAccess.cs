using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController
{
    /// <summary>
    /// The reader must be assigned before CipConnectionCreator.CreateConnections runs, because that
    /// method reads identity info through it.
    /// </summary>
    public static class SettingFileAccess
    {
        /// <summary>
        /// Provides access to dtm settings file
        /// </summary>
        /// <value>Default instance provided by cet framework</value>
        public static DtmSettingsReader SettingsReader { get; set; }
    }
}
