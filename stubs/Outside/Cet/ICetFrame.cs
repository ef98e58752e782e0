// Stand-in for the CET frame's ICetFrame (ZallanexElectric.Cet.FrameDtm), which can't be had here.
namespace ZallanexElectric.Cet.FrameDtm
{
    /// <summary>The CET frame as a DTM reaches it.</summary>
    public interface ICetFrame
    {
        /// <summary>
        /// Registers the window <paramref name="activeX"/> of DTM <paramref name="dtmId"/> as a presentation of kind
        /// <paramref name="kind"/>; answers the ProgId the frame uses for it and the frame's presenter.
        /// </summary>
        void GetActiveXPresenter(string dtmId, string kind, object activeX, out string correctedProgId, out ICetFrameActiveXPresenter presenter);
    }
}
