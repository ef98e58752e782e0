using System.Linq;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using QuavoLix.DtmIntegration.Mapping;

namespace QuavoLix.Controls.SeText
{
    /// <summary>
    /// Mapper class for text control.
    /// </summary>
    /// <remarks>
    /// In this specific class, the type that is used to define the layout of the control is the <see cref="SeTextControlInfo"/>
    /// class, the type that is defined the control data is the <see cref="ControlDataInfo"/> class and the type that is used to view the control is the
    /// <see cref="SeTextControlViewModel"/> class
    /// 
    /// </remarks>
    class SeTextControlDataMapper : ParameterControlDataMapper<SeTextControlInfo, ControlDataInfo, SeTextControlViewModel>
    {

        /// <summary>
        /// Maps the data from the type <see cref="ControlDataInfo"/> to the type <see cref="SeTextControlViewModel"/>
        /// </summary>
        /// <param name="controlDataInfo">
        /// The device data control info.
        /// </param>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        public override void MapControlData(ControlDataInfo controlDataInfo, SeTextControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // The length is overwritten only when the data says it is specified, so the layout
            // value stays in force otherwise. Setting it can truncate the current value.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }

            IValidator createdValidator = this.CreateValidator(controlDataInfo.Validator);
            // A null validator from the data is skipped, so the one set from the layout is kept
            // rather than cleared.
            if (!ReferenceEquals(null, createdValidator))
            {
                viewModel.Validator = createdValidator;
            }
        }

        /// <summary>
        /// Creates the view model based on the layout info object
        /// </summary>
        /// <param name="layoutInfo">
        /// The layout info. 
        /// </param>
        /// <returns>
        /// The created view model.
        /// </returns>
        public override SeTextControlViewModel CreateViewModel(SeTextControlInfo layoutInfo)
        {
            var viewModel = new SeTextControlViewModel();
            this.MapLayoutAttributes(viewModel, layoutInfo);

            viewModel.AutoSize = layoutInfo.AutoSize;
            // StringLength is set before the validator, so truncation happens first and validation
            // then checks the already shortened value.
            viewModel.StringLength = layoutInfo.StringLength;

            // The size values apply only when an override block exists; otherwise the control
            // keeps its default sizes.
            if (!ReferenceEquals(null, layoutInfo.OverwriteSize))
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
                viewModel.LabelWidth = layoutInfo.OverwriteSize.LabelWidth;
                viewModel.UnitWidth = layoutInfo.OverwriteSize.UnitWidth;
            }

            if (!ReferenceEquals(null, layoutInfo.OverwriteLabelLines))
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            // Unlike the data mapping, this assigns even a null validator, which makes the control
            // validate nothing.
            viewModel.Validator = this.CreateValidator(layoutInfo.Validator);

            return viewModel;
        }
    }
}
