/*
 * Creates a caption view model from caption layout information. It maps the shared layout
 * attributes and, when an OverwriteSize block is present, that block's height and width.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    internal class CaptionControlDataMapper : ViewModelControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>
    {
        public override CaptionControlViewModel CreateViewModel(FdtCaptionControlInfo fdtCaptionControlInfo)
        {
            CaptionControlViewModel captionControlViewModel = new CaptionControlViewModel();
            MapLayoutAttributes(captionControlViewModel, fdtCaptionControlInfo);

            // Without an OverwriteSize block, the height and width keep the view model's own
            // values.
            if (fdtCaptionControlInfo.OverwriteSize != null)
            {
                captionControlViewModel.ControlHeight = fdtCaptionControlInfo.OverwriteSize.ControlHeight;
                captionControlViewModel.ControlWidth = fdtCaptionControlInfo.OverwriteSize.ControlWidth;
            }
            return captionControlViewModel;
        }
    }
}
