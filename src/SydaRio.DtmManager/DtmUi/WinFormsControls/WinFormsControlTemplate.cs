using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Creates a TCtrl for each view model of type TVm and binds it; disposing the control releases the view model.
    /// </summary>
    public class WinFormsControlTemplate<TVm, TCtrl>
        where TVm : ControlViewModel
        where TCtrl : Control, IDtmUiArea<TVm>, new()
    {
        internal TCtrl CreateControl(TVm viewModel, ApplicationView view)
        {
            TCtrl control = new TCtrl();
            if (control is FdtControl fdtControl)
            {
                fdtControl.ApplicationView = view;
            }

            control.AttachViewModelElement(viewModel);
            control.Disposed += (sender, e) => control.ReleaseViewModelElement();
            return control;
        }
    }
}
