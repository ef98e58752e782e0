namespace Interop.dtmMANAGERSatellite_01
{
    /// <summary>The DTM object's private channel to its own windows.</summary>
    public interface IPrivateActiveXCommunication
    {
        /// <summary>The text of NLS key <paramref name="id"/> (e.g. "UI_TEXT_51"); "##" + key when there is none.</summary>
        string GetNLSString(string id);
    }
}
