// Stand-in for the CET frame's interface library's ICetPropertyServer, which can't be had here.
namespace ZallanexInterface
{
    /// <summary>Serves properties to others and tells subscribers when they change.</summary>
    public interface ICetPropertyServer
    {
        /// <summary>Reads property <paramref name="propId"/>; 0 when it is known.</summary>
        int GetProperty(string propId, out string value);

        /// <summary>Has <paramref name="target"/> (known as <paramref name="targetId"/>) told of property changes; 0 on success.</summary>
        int Subscribe(string targetId, string propId, ICetEventable target);

        /// <summary>Ends a subscription; 0 on success, non-zero when there was none.</summary>
        int Unsubscribe(string targetId, string propId);
    }
}
