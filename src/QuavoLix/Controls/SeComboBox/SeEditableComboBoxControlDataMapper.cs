using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using System.Collections.Generic;

namespace QuavoLix.Controls.SeComboBox
{
    /// <summary>
    /// The data mapper of the SE Editable Combo Box Control which inherit from the Parameter Control.
    /// </summary>
    class SeEditableComboBoxControlDataMapper : QuavoLix.DtmIntegration.Mapping.ParameterControlDataMapper<SeEditableComboBoxControlInfo, ControlDataInfo, SeEditableComboBoxControlViewModel>
    {

        /// <summary>
        /// This method transfers the SeEditableComboBoxControlInfo object into the layout-independent 
        /// SeEditableComboBoxControlViewModel object.
        /// </summary>
        /// <param name="fdtComboBoxControlInfo">The layout data of the SE Editable Combo Box Control.</param>
        /// <returns>The view model of the SE Editable Combo Box Control.</returns>
        public override SeEditableComboBoxControlViewModel CreateViewModel(SeEditableComboBoxControlInfo fdtComboBoxControlInfo)
        {
            SeEditableComboBoxControlViewModel viewModel = new SeEditableComboBoxControlViewModel();

            // The XML MaxLength is copied unconditionally, while the size and label-line settings
            // are copied only when their override elements exist.
            MapLayoutAttributes(viewModel, fdtComboBoxControlInfo);

            // take over the max character limit defined in the XML
            viewModel.MaxLength = fdtComboBoxControlInfo.MaxLength;
            
            if (null != fdtComboBoxControlInfo.OverwriteSize)
            {
                viewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
                viewModel.LabelWidth = fdtComboBoxControlInfo.OverwriteSize.LabelWidth;
				viewModel.UnitWidth = fdtComboBoxControlInfo.OverwriteSize.UnitWidth;
            }

            if (null != fdtComboBoxControlInfo.OverwriteLabelLines)
            {
                viewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }

            // A null choice list means no choices were defined in the XML. In that case SetChoices
            // is skipped so any existing choices remain.
            List<ChoiceViewModel> choices = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);

            if (!object.ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }

            return viewModel;
        }

        /// <summary>
        /// This method used to reinitialize list of choices
        /// </summary>
        /// <param name="controlDataInfo">The layout data of the SE Editable Combo Box Control.</param>
        /// <param name="viewModel">The view model of currentcontrol.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, SeEditableComboBoxControlViewModel viewModel)
        {
            // The base mapping runs first, then only the choice list is replaced from the new
            // control data.
            base.MapControlData(controlDataInfo, viewModel);

            // Update only choice list
            List<ChoiceViewModel> choices = CreateChoices(controlDataInfo.ChoiceCollection);

            // Control data without a choice collection leaves the current choices untouched.
            if (!object.ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }
        }

        /// <summary>
        /// Creates the list of available choices.
        /// </summary>
        /// <param name="choiceCollectionInfo">The collection of choices.</param>
        /// <returns>List of available choices.</returns>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            // Null is returned instead of an empty list so callers can keep their existing
            // choices.
            if (object.ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            List<ChoiceViewModel> choices = new List<ChoiceViewModel>();

            foreach (var choice in choiceCollectionInfo.Choices)
            {
                var choiceViewModel = new ChoiceViewModel
                {
                    Caption = choice.Caption,
                    Tag = choice.Tag
                };

                choices.Add(choiceViewModel);
            }

            return choices;
        }
    }
}
