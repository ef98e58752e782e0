/*
 * Builds text view models from text layout information and refreshes them from control data,
 * following the same steps as the packed ASCII mapper.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    internal class TextControlDataMapper : ParameterControlDataMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>
    {
        /// <summary>
        /// Updates are partial: the string length is copied only when StringLengthSpecified is
        /// true, and the validator only when CreateValidator returns one.
        /// </summary>
        public override void MapControlData(ControlDataInfo controlDataInfo, TextControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }
            IValidator validator = CreateValidator(controlDataInfo.Validator);
            if (!ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }

        public override TextControlViewModel CreateViewModel(FdtTextControlInfo layoutInfo)
        {
            TextControlViewModel viewModel = new TextControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            viewModel.AutoSize = layoutInfo.AutoSize;
            viewModel.StringLength = layoutInfo.StringLength;

            // The override block sets only height and width; label and unit widths keep whatever
            // values they had before.
            if (layoutInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }
            if (layoutInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }
            // Unlike in MapControlData, a null validator is assigned here without a check.
            viewModel.Validator = CreateValidator(layoutInfo.Validator);

            return viewModel;
        }
    }
}
