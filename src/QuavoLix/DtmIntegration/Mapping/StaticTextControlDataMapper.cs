using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <summary>
    /// The data mapper of the Static Text Control which inherit from the View Model Control mapper.
    /// </summary>
    class StaticTextControlDataMapper : ViewModelControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>
    {
        
        /// <summary>
        /// This method transfers the FdtStaticTextControlInfo object into the layout-independent StaticTextControlViewModel object.
        /// </summary>
        /// <param name="fdtStaticTextControlInfo">The layout data of the FDT Static Text Control.</param>
        /// <returns>The view model of the FDT Static Text Control.</returns>
        public override StaticTextControlViewModel CreateViewModel(FdtStaticTextControlInfo fdtStaticTextControlInfo)
        {
            // Shared layout attributes are mapped first. The size and label-line overrides below
            // take precedence over them.
            StaticTextControlViewModel viewModel = new StaticTextControlViewModel();

            MapLayoutAttributes(viewModel, fdtStaticTextControlInfo);

            // Height and width are replaced only when the XML has an OverwriteSize element.
            // Otherwise the mapped defaults stay in place.
            if (null != fdtStaticTextControlInfo.OverwriteSize)
            {
                viewModel.ControlHeight = fdtStaticTextControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtStaticTextControlInfo.OverwriteSize.ControlWidth;
            }

            if (null != fdtStaticTextControlInfo.OverwriteLabelLines)
            {
                viewModel.LabelLines = fdtStaticTextControlInfo.OverwriteLabelLines.LabelLines;
            }

            return viewModel;
        }
    }
}
