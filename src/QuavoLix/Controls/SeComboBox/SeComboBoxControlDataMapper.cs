/*
 * Turns combo-box layout and control data into a SeComboBoxControlViewModel. CreateViewModel
 * builds the view model once from layout information, and MapControlData later refreshes it from
 * control data. Both paths use CreateChoices, which copies each choice's caption and tag into a
 * new list.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using QuavoLix.DtmIntegration.Mapping;
using System.Collections.Generic;

namespace QuavoLix.Controls.SeComboBox
{
    internal class SeComboBoxControlDataMapper : ParameterControlDataMapper<SeComboBoxControlInfo, ControlDataInfo, SeComboBoxControlViewModel>
    {
        /// <summary>
        /// Layout attributes are mapped first. Size and label-line overrides are copied only when
        /// their blocks are present, so a missing block leaves the view model's own values in
        /// place.
        /// </summary>
        public override SeComboBoxControlViewModel CreateViewModel(SeComboBoxControlInfo fdtComboBoxControlInfo)
        {
            SeComboBoxControlViewModel seComboBoxControlViewModel = new SeComboBoxControlViewModel();
            MapLayoutAttributes(seComboBoxControlViewModel, fdtComboBoxControlInfo);

            if (fdtComboBoxControlInfo.OverwriteSize != null)
            {
                seComboBoxControlViewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
                seComboBoxControlViewModel.LabelWidth = fdtComboBoxControlInfo.OverwriteSize.LabelWidth;
                seComboBoxControlViewModel.UnitWidth = fdtComboBoxControlInfo.OverwriteSize.UnitWidth;
            }
            if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
            {
                seComboBoxControlViewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }
            List<ChoiceViewModel> choices = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);
            // Null here means the layout has no choice collection. An empty collection still
            // yields an empty list, and that list is passed on.
            if (!ReferenceEquals(null, choices))
            {
                seComboBoxControlViewModel.SetChoices(choices);
            }
            return seComboBoxControlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, SeComboBoxControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);
            // Choices are replaced only when the control data carries a choice collection. Data
            // without one keeps the choices set earlier.
            List<ChoiceViewModel> choices = CreateChoices(controlDataInfo.ChoiceCollection);
            if (!ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }
            
        }
        /// <summary>
        /// Returns null for a missing collection rather than an empty list, so callers can tell "no
        /// choices given" apart from "zero choices".
        /// </summary>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            List<ChoiceViewModel> choiceViewModels = new List<ChoiceViewModel>();

            foreach (ChoiceInfo choiceInfo in choiceCollectionInfo.Choices)
            {
                ChoiceViewModel choiceViewModel = new ChoiceViewModel() { Caption = choiceInfo.Caption, Tag = choiceInfo.Tag };
                choiceViewModels.Add(choiceViewModel);
            }

            return choiceViewModels;
        }
    }
}
