namespace Interop.dtmMANAGERSatellite_01
{
    /// <summary>The DTM's online help.</summary>
    public interface IOnlineHelp
    {
        /// <summary>Shows the help topic <paramref name="helpContextId"/>.</summary>
        void DisplayHelp(uint helpContextId);
    }
}
