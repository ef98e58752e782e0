using System.Linq;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <summary>
    /// Mapper class for writing the image control attributes to the corresponding View Model class
    /// </summary>
    class ImageControlDataMapper : ViewModelControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>
    {
        /// <summary>
        /// Maps the data from the type <see cref="ControlDataInfo"/> to the type <see cref="ImageControlViewModel"/>
        /// </summary>
        /// <param name="controlDataInfo">
        /// The device data control info.
        /// </param>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        public override void MapControlData(ControlDataInfo controlDataInfo, ImageControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // Data values override the layout only when present: sizes use their Specified flags,
            // and path and resource use a null check. Anything absent keeps the layout value.
            if (controlDataInfo.HeightSpecified)
            {
                viewModel.Height = controlDataInfo.Height;
            }

            if (!ReferenceEquals(null, controlDataInfo.ImagePath))
            {
                viewModel.ImagePath = controlDataInfo.ImagePath;
            }
            if (!ReferenceEquals(null, controlDataInfo.ResourceId))
            {
                viewModel.ResourceId= controlDataInfo.ResourceId;
            }
            if (controlDataInfo.WidthSpecified)
            {
                viewModel.Width = controlDataInfo.Width;
            }
        }

        /// <summary>
        /// Creates the view model based on the image control information object
        /// </summary>
        /// <param name="fdtImageControlInfo">
        /// The image control info.
        /// </param>
        /// <returns>
        /// The created view model.
        /// </returns>
        public override ImageControlViewModel CreateViewModel(FdtImageControlInfo fdtImageControlInfo)
        {
            var viewModel = new ImageControlViewModel();
            this.MapLayoutAttributes(viewModel, fdtImageControlInfo);
            // The action id is mapped from the layout only; the data mapping never changes it.
            viewModel.ActionId = fdtImageControlInfo.ActionId;

            // All layout values are copied as they are, including null path or resource, and the
            // data mapping may later replace them.
            viewModel.Height = fdtImageControlInfo.Height;
            viewModel.ImagePath = fdtImageControlInfo.ImagePath;
            viewModel.ResourceId = fdtImageControlInfo.ResourceId;
            viewModel.Width = fdtImageControlInfo.Width;

            return viewModel;
        }
    }
}
