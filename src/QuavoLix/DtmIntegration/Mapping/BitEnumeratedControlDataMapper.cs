/*
 * Turns a bit-enumerated control's layout description into a BitEnumeratedControlViewModel and
 * later applies control data to it. CreateViewModel builds the model once from layout, setting
 * label lines, a validator and one entry per bit enumerator. MapControlData then overlays runtime
 * values, replacing the semantic error flag and the validator only when the data supplies them.
 * Layout settings therefore survive data updates that omit these values.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{

    /// <seealso cref="QuavoLix.DtmIntegration.Mapping.ParameterControlDataMapper{TORBEVEX.UtilityLib.XmlEntities.FdtControls.FdtBitEnumeratedControlInfo, TORBEVEX.UtilityLib.XmlEntities.FdtControls.ControlDataInfo, SydaRio.DtmManager.DtmUi.ViewModel.BitEnumeratedControlViewModel}" />
    internal class BitEnumeratedControlDataMapper : ParameterControlDataMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>
    {
        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="fdtBitEnumeratedControlInfo">The FDT bit enumerated control information.</param>
        /// <returns></returns>
        public override BitEnumeratedControlViewModel CreateViewModel(FdtBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            var bitEnumeratedControlViewModel = new BitEnumeratedControlViewModel();
            MapLayoutAttributes(bitEnumeratedControlViewModel, fdtBitEnumeratedControlInfo);

            // Without an override, LabelLines keeps whatever value the new view model starts with.
            if (fdtBitEnumeratedControlInfo.OverwriteLabelLines != null)
            {
                bitEnumeratedControlViewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;
            }

            bitEnumeratedControlViewModel.Validator = CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // BitEnumeratorList and its BitEnumerators must be non-null. The count presizes the
            // list to the exact number of entries.
            var bitEnumerators = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Count);

            foreach (var bitEnumeratorInfo in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                var bitEnumeratorViewModel = new BitEnumeratorViewModel {Label = bitEnumeratorInfo.Label, Tooltip = bitEnumeratorInfo.Tooltip, Value = bitEnumeratorInfo.Value};
                bitEnumerators.Add(bitEnumeratorViewModel);
            }

            // Entries are passed in the same order as they appear in the layout.
            bitEnumeratedControlViewModel.SetBitEnumerators(bitEnumerators);
            return bitEnumeratedControlViewModel;
        }

        /// <summary>
        /// Maps the default control data.
        /// </summary>
        /// <param name="controlDataInfo">The default control data information.</param>
        /// <param name="viewModel">The default control viewmodel.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, BitEnumeratedControlViewModel viewModel)
        {
            // The base mapping runs before the optional overrides below.
            base.MapControlData(controlDataInfo, viewModel);

            // The flag is copied only when present, so data without it keeps the view model's
            // current SemanticError.
            if (!ReferenceEquals(null, controlDataInfo.InconsistentFlag))
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            var validator = CreateValidator(controlDataInfo.Validator);

            // A null validator, for example when the data carries none, leaves the layout
            // validator from CreateViewModel in place.
            if (!ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }
    }
}
