using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Creates a TView for each application view model of type TVm and binds it; disposing the view releases it.
    /// </summary>
    public class WinFormsApplicationViewTemplate<TVm, TView>
        where TVm : ApplicationViewBaseViewModel
        where TView : ApplicationView, IDtmUiArea<TVm>, new()
    {
        internal TView CreateView(TVm viewModel, UiManager uiManager)
        {
            TView view = new TView { UiManager = uiManager };
            view.AttachViewModelElement(viewModel);
            view.Disposed += (sender, e) => view.ReleaseViewModelElement();
            return view;
        }
    }
}
