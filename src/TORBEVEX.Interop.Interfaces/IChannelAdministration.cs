namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The frame's process channels (FDT channel parameter XML).
    /// </summary>
    public interface IChannelAdministration
    {
        void RemoveAllProcessChannels();

        void CreateProcessChannel(string channelId, string channelParameterXml);
    }
}
