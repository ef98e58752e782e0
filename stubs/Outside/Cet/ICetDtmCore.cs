// Stand-in for the CET frame's ICetDtmCore (ZallanexElectric.Cet.FrameDtm), which can't be had here: the DTM
// object implements it when a CET frame hosts it.
namespace ZallanexElectric.Cet.FrameDtm
{
    /// <summary>A DTM object that a CET frame hosts.</summary>
    public interface ICetDtmCore
    {
        /// <summary>The hosting frame, or null.</summary>
        ICetFrame GetCetFrame();

        /// <summary>The id the frame knows the DTM by.</summary>
        string GetDtmID();
    }
}
