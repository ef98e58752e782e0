// Stand-in for the CET frame's ICetFrameActiveXPresenter (ZallanexElectric.Cet.FrameDtm), which can't be had here.
namespace ZallanexElectric.Cet.FrameDtm
{
    /// <summary>The frame's presenter of a registered DTM window; the DTM uses none of its members.</summary>
    public interface ICetFrameActiveXPresenter
    {
    }
}
