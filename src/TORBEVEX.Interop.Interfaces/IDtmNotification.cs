namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// Notifications to the frame: error messages and requests to persist the data set.
    /// </summary>
    public interface IDtmNotification
    {
        void SignalError(string message);

        void SignalSaveRequestToPersistenceManager(bool saveRequired);
    }
}
