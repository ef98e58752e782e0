// Stand-in for the FDT 1.2 interface IDtmActiveXControl (FDT100 type library, Jigfdt.Fdt100 interop), which can't be
// had here: the frame calls it on a DTM window it has created.
using System.Runtime.InteropServices;

namespace Jigfdt.Fdt100
{
    /// <summary>A DTM's window (ActiveX control) as the frame drives it.</summary>
    [ComVisible(true), Guid("036D1486-387B-11D4-86E1-00E0987270B9")]
    public interface IDtmActiveXControl
    {
        /// <summary>Opens the window for <paramref name="dtm"/>; false when it refuses the call.</summary>
        bool Init(string invokeId, string functionCall, IDtm dtm);

        /// <summary>Tells the window that the frame is about to close it.</summary>
        bool PrepareToRelease();
    }
}
