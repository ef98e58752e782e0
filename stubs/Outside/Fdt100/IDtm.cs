// Stand-in for the FDT 1.2 interface IDtm (FDT100 type library, Jigfdt.Fdt100 interop), which can't be had here.
// The window only holds the DTM object through it and casts it to the interfaces it needs.
using System.Runtime.InteropServices;

namespace Jigfdt.Fdt100
{
    /// <summary>The DTM object as the frame hands it to the DTM's windows.</summary>
    [ComVisible(true), Guid("036D1481-387B-11D4-86E1-00E0987270B9")]
    public interface IDtm
    {
    }
}
