namespace QuavoLix.DtmIntegration
{
    /// <summary>
    /// Collection of different constants used in the configuration
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Names are matched to the DTM state strings ignoring case, so renaming a member breaks
        /// that parse.
        /// </summary>
        public enum DtmState
        {
            Up, // Default state
            NewCreated,
            NewEnabled,
            ExistingCreated,
            Running,
            Configured,
            GoingOffline, // Device is being disconnected
            Online,       // Device is connected
            GoingOnline,  // Device is being connected
            Destroyed,
            CommunicationSet,
            Zombie,
            Aborted       // Connection aborted
        }

        /// <summary>
        /// Parsed ignoring case from the data-set state string; the two modified states mark the
        /// data set as modified.
        /// </summary>
        public enum DataSetState
        {
            Default,
            ValidModified, // Data was modified but is valid
            InvalidModified, // Data was modified but is invalid
            AllDataLoaded //  All data was loaded
        }

        /// <summary>
        /// Parsed ignoring case from the user level string; an unknown name falls back to the raw
        /// text.
        /// </summary>
        public enum UserRole
        {
            Observer,
            Operator,
            Maintenance,
            PlanningEngineer,
            Administrator,
            OEMService
        }

        public class UpdateReason
        {
            public const int DtmStatusChanged = 1;
        }
    }
}
