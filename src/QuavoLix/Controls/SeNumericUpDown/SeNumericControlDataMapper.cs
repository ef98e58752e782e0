/*
 * Builds SeNumericUpDownControlViewModel instances from layout information and updates them from
 * control data. It copies string length, size overrides, label lines and a validator.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using QuavoLix.DtmIntegration.Mapping;

namespace QuavoLix.Controls.SeNumericUpDown
{
    internal class SeNumericControlDataMapper : ParameterControlDataMapper<SeNumericUpDownControlInfo, ControlDataInfo, SeNumericUpDownControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, SeNumericUpDownControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

							// String length is taken from control data only when its Specified
							// flag is set, so an unset value does not overwrite the length taken
							// from the layout.
							if (controlDataInfo.StringLengthSpecified)
							{
									viewModel.StringLength = controlDataInfo.StringLength;
							}
							IValidator validator = CreateValidator(controlDataInfo.Validator);
							// A null validator leaves the current one in place, whereas
							// CreateViewModel assigns whatever CreateValidator returns, null
							// included.
							if (!ReferenceEquals(null, validator))
							{
									viewModel.Validator = validator;
							}
					}

				public override SeNumericUpDownControlViewModel CreateViewModel(SeNumericUpDownControlInfo layoutInfo)
        {
            SeNumericUpDownControlViewModel viewModel = new SeNumericUpDownControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            viewModel.AutoSize = layoutInfo.AutoSize;
						viewModel.StringLength = layoutInfo.StringLength;

						// Unlike the text and packed ASCII mappers, this override block also
						// copies the label and unit widths.
						if (layoutInfo.OverwriteSize != null)
						{
								viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
								viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
								viewModel.LabelWidth = layoutInfo.OverwriteSize.LabelWidth;
								viewModel.UnitWidth = layoutInfo.OverwriteSize.UnitWidth;
						}
						if (layoutInfo.OverwriteLabelLines != null)
						{
								viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
						}
						viewModel.Validator = CreateValidator(layoutInfo.Validator);

            return viewModel;
        }
    }
}
