/*
 * Each constant takes an id from DefaultStrings under a connection-state or user-role name, so
 * callers can choose status-bar text by meaning. They are const, so their values are built into
 * callers at compile time. Aborted takes the "disturbed" text. CommunicationInProgress takes a
 * tooltip text rather than a status text.
 */
namespace QuavoLix.DtmIntegration
{
    /// <summary>
    /// Status-bar text ids (UI_TEXT_n) of the connection states and user roles; the same ids as <see cref="DefaultStrings"/>.
    /// </summary>
    internal static class Resource
    {
        public const int Online = DefaultStrings.SB_TEXT_CONNECTED;
        public const int Offline = DefaultStrings.SB_TEXT_DISCONNECTED;
        public const int CommunicationInProgress = DefaultStrings.SB_TIPTEXT_COMMUNICATING;
        public const int GoingOnline = DefaultStrings.SB_TEXT_CONNECTING;
        public const int GoingOffline = DefaultStrings.SB_TEXT_DISCONNECTING;
        public const int Aborted = DefaultStrings.SB_TEXT_DISTURBED;
        public const int UserRoleObserver = DefaultStrings.SB_TEXT_OBSERVER;
        public const int UserRoleOperator = DefaultStrings.SB_TEXT_OPERATOR;
        public const int UserRoleMaintenance = DefaultStrings.SB_TEXT_MAINTENANCE;
        public const int UserRoleAdministrator = DefaultStrings.SB_TEXT_ADMINISTRATOR;
        public const int UserRoleOEM = DefaultStrings.SB_TEXT_OEM_SERVICE;
    }
}
