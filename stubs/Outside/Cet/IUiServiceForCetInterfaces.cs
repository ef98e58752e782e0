// Stand-in for the CET interfaces handler library's IUiServiceForCetInterfaces (SE.Cet.InterfacesHandler), which can't
// be had here: what CetDtmActiveXHandler needs from the DTM window it serves.
namespace SE.Cet.InterfacesHandler
{
    /// <summary>The DTM window as CetDtmActiveXHandler drives and reads it.</summary>
    public interface IUiServiceForCetInterfaces
    {
        void SetActionAreaVisibleState(bool isVisible);

        void SetIdentificationVisibleState(bool isVisible);

        void SetStatusBarVisibleState(bool isVisible);

        /// <summary>True when the window holds changes not yet applied.</summary>
        bool IsDirty();

        void EnableUi(bool enabled);
    }
}
