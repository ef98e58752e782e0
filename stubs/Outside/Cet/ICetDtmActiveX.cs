// Stand-in for the CET frame's interface library's ICetDtmActiveX, which can't be had here.
namespace ZallanexInterface
{
    /// <summary>A DTM window as the CET frame sees it: it serves properties and receives events.</summary>
    public interface ICetDtmActiveX : ICetPropertyServer, ICetEventable
    {
    }
}
