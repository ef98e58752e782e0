/*
 * Builds packed ASCII view models from layout information and later refreshes their string length
 * and validator from control data.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    internal class PackedAsciiControlDataMapper : ParameterControlDataMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>
    {
        /// <summary>
        /// Fields are overwritten only when the data supplies them. String length needs its
        /// Specified flag, and the validator must be non-null, so missing data keeps the values
        /// taken from the layout.
        /// </summary>
        public override void MapControlData(ControlDataInfo controlDataInfo, PackedAsciiControlViewModel viewModel)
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

        public override PackedAsciiControlViewModel CreateViewModel(FdtPackedAsciiControlInfo layoutInfo)
        {
            PackedAsciiControlViewModel viewModel = new PackedAsciiControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            viewModel.AutoSize = layoutInfo.AutoSize;
            // String length comes straight from the layout here; a later MapControlData call may
            // replace it.
            viewModel.StringLength = layoutInfo.StringLength;

            if (layoutInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }
            if (layoutInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }
            // Assigned unconditionally, so a null result from CreateValidator is stored as it is.
            viewModel.Validator = CreateValidator(layoutInfo.Validator);

            return viewModel;
        }
    }
}
