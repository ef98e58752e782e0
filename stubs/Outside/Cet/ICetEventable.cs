// Stand-in for the CET frame's interface library's ICetEventable, which can't be had here.
namespace ZallanexInterface
{
    /// <summary>Something that receives CET events (a window, or a subscriber to a property server).</summary>
    public interface ICetEventable
    {
        /// <summary>Receives event <paramref name="eventId"/> with <paramref name="value"/> from <paramref name="sourceId"/>; 0 when handled.</summary>
        int Event(string sourceId, string eventId, string value);
    }
}
