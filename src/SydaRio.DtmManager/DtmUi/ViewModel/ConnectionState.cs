namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Connection of the DTM to its device, as the status area shows it.
    /// </summary>
    public enum ConnectionState
    {
        Inactive,
        Offline,
        Connecting,
        Connected,
        Disconnecting,
        Aborting
    }
}
