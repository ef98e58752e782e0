using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using QuavoLix.DtmIntegration.Mapping;

namespace QuavoLix.Controls.SeBitEnumerated
{
    /// <summary>
    /// Overrides the bit enumerated data mapper and builds the viewmodel based on the data read from the 
    /// info objects read from the configuration files.
    /// </summary>
    class SeBitEnumeratedControlDataMapper : ParameterControlDataMapper<SeBitEnumeratedControlInfo, ControlDataInfo, SeBitEnumeratedControlViewModel>
    {

        /// <summary>
        /// Create the view model based on data read from the configuration files.
        /// </summary>
        /// <param name="fdtBitEnumeratedControlInfo">
        /// <see cref="SeBitEnumeratedControlInfo"/> object that contains the bit enumerator data.
        /// </param>
        /// <returns>
        /// Returns the specified view model.
        /// </returns>
        public override SeBitEnumeratedControlViewModel CreateViewModel(SeBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            var viewModel = new SeBitEnumeratedControlViewModel();

            this.MapLayoutAttributes(viewModel, fdtBitEnumeratedControlInfo);

            // Only the label width is taken from the size override for this control; the other
            // override sizes are ignored.
            if (!ReferenceEquals(null, fdtBitEnumeratedControlInfo.OverwriteSize))
            {
                viewModel.LabelWidth = fdtBitEnumeratedControlInfo.OverwriteSize.LabelWidth;
            }

            if (!ReferenceEquals(null, fdtBitEnumeratedControlInfo.OverwriteLabelLines))
            {
                viewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;
            }
            
            // sets the validator
            viewModel.Validator = this.CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // sets the bit enumerators
            List<BitEnumeratorViewModel> bitEnumerators = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Count);
            // The enumerators keep the order of the configuration list, so their order in the view
            // model follows the file.
            foreach (BitEnumeratorInfo bitEnumeratorInfo in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                // Each value is widened to long, so a configured bit value must fit in 64 bits.
                BitEnumeratorViewModel bitEnumeratorViewModel = new BitEnumeratorViewModel()
                {
                    Label = bitEnumeratorInfo.Label,
                    Tooltip = bitEnumeratorInfo.Tooltip,
                    Value = (long)bitEnumeratorInfo.Value
                };

                bitEnumerators.Add(bitEnumeratorViewModel);
            }
            // The whole list is handed over in one call after it is built, rather than added item
            // by item.
            viewModel.SetBitEnumerators(bitEnumerators);

            return viewModel;
        }

        /// <summary>
        /// Maps the data from the type <see cref="ControlDataInfo"/> to the type <see cref="SeBitEnumeratedControlViewModel"/>
        /// </summary>
        /// <param name="controlDataInfo">
        /// The device data control info.
        /// </param>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        public override void MapControlData(ControlDataInfo controlDataInfo, SeBitEnumeratedControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // The semantic error is set only when the data carries an inconsistent flag, so an
            // absent flag leaves the previous state untouched.
            if (!ReferenceEquals(null, controlDataInfo.InconsistentFlag))
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            IValidator createdValidator = this.CreateValidator(controlDataInfo.Validator);
            // As with the text control, a null validator from the data keeps the one set from the
            // layout.
            if (!ReferenceEquals(null, createdValidator))
            {
                viewModel.Validator = createdValidator;
            }
        }
    }
}
