// Stand-in for the FDT 1.2 frame's container interface (FDT100 type library, Jigfdt.Fdt100 interop), which can't be
// had here: only the two requests the DTM object passes on from its window.
namespace Jigfdt.Fdt100
{
    /// <summary>The frame as the DTM object reaches it.</summary>
    public interface IFdtContainer
    {
        /// <summary>Asks the frame to close the DTM window opened by call <paramref name="invokeId"/>.</summary>
        bool CloseActiveXControlRequest(string invokeId);

        /// <summary>Asks the frame to show the DTM's help topic <paramref name="helpContextId"/>.</summary>
        void ShowHelp(uint helpContextId);
    }
}
