using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using System.Collections.Generic;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <summary>
    /// The data mapper of the Option Control which inherit from the Parameter Control.
    /// </summary>
    class OptionControlDataMapper : ParameterControlDataMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>
    {
        /// <summary>
        /// This method transfers the FdtOptionControlInfo object into the layout-independent OptionControlViewModel object.
        /// </summary>
        /// <param name="fdtOptionControlInfo">The layout data of the FDT Option Control.</param>
        /// <returns>The view model of the FDT Option Control.</returns>
        public override OptionControlViewModel CreateViewModel(FdtOptionControlInfo fdtOptionControlInfo)
        {
            // Layout attributes are mapped first so the label-line override below can replace any
            // label lines set by the shared mapping.
            OptionControlViewModel viewModel = new OptionControlViewModel();

            MapLayoutAttributes(viewModel, fdtOptionControlInfo);

            if (null != fdtOptionControlInfo.OverwriteLabelLines)
            {
                viewModel.LabelLines = fdtOptionControlInfo.OverwriteLabelLines.LabelLines;
            }
            // A missing choice collection yields null, not an empty list. SetChoices is then
            // skipped and the view model keeps its own default choices.
            List<ChoiceViewModel> choices = CreateChoices(fdtOptionControlInfo.ChoiceCollection);

            if(!object.ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }

            return viewModel;
        }

        /// <summary>
        /// Creates the list of available choices.
        /// </summary>
        /// <param name="choiceCollectionInfo">The collection of choices.</param>
        /// <returns>List of available choices.</returns>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            // Null means "no choices defined in the XML". Callers tell this apart from an empty
            // collection, which still produces an empty list.
            if (object.ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            List<ChoiceViewModel> choices = new List<ChoiceViewModel>();

            foreach(var choice in choiceCollectionInfo.Choices)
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
