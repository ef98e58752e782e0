namespace Interop.dtmMANAGERSatellite_01
{
    /// <summary>The DTM framework's base services, which the DTM object offers its windows.</summary>
    public interface IDTMBaseServices
    {
        /// <summary>The text of NLS key <paramref name="id"/> (e.g. "UI_TEXT_51"); "##" + key when there is none.</summary>
        string GetNLSString(string id);

        /// <summary>
        /// Registers window <paramref name="control"/> (opened by call <paramref name="invokeId"/>) for the DTM's refresh
        /// callbacks, asking for the data-set lock when <paramref name="lockDataSet"/> is true; answers whether the data
        /// set is locked for it.
        /// </summary>
        bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet);

        /// <summary>Ends a registration, giving up the data-set lock when <paramref name="releaseDataSet"/> is true.</summary>
        void UnregisterActiveXControl(string invokeId, bool releaseDataSet);

        /// <summary>Asks the frame to close the window opened by call <paramref name="invokeId"/>.</summary>
        void CloseRequest(string invokeId);

        /// <summary>The DTM status XML (state, data-set state, user level, identification).</summary>
        string GetDTMInfo();

        /// <summary>The DTM's item <paramref name="key"/> (e.g. "ConfigLayoutDescription", "CompleteDataSet"), or null.</summary>
        object GetItem(string key);

        void SetItem(string key, object value);
    }
}
