/*
 * Builds and updates combo-box view models from control descriptions. CreateViewModel maps the
 * layout attributes, the optional width and label-line overrides, and the initial choices.
 * MapControlData applies the shared parameter data, then replaces the choices when the data
 * carries a choice collection. Both paths use CreateChoices, which returns null when no collection
 * is given, so an absent collection leaves the view model's current choices untouched.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
   internal class ComboBoxControlDataMapper : ParameterControlDataMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>
   {
      public override ComboBoxControlViewModel CreateViewModel(FdtComboBoxControlInfo fdtComboBoxControlInfo)
      {
         ComboBoxControlViewModel controlViewModel = new ComboBoxControlViewModel();
         
         MapLayoutAttributes(controlViewModel, fdtComboBoxControlInfo);
         // Each override is applied only when its element is present; otherwise the view model
         // keeps its own width and label lines.
         if (fdtComboBoxControlInfo.OverwriteSize != null)
         {
            controlViewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
         }

         if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
         {
            controlViewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
         }

         List<ChoiceViewModel> choices = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);

         // Null means the input had no collection. An empty collection still yields an empty list,
         // which is set and leaves no choices.
         if (!ReferenceEquals(null, choices))
         {
            controlViewModel.SetChoices(choices);
         }

         return controlViewModel;
      }

      public override void MapControlData(ControlDataInfo controlDataInfo, ComboBoxControlViewModel viewModel)
      {
         // The base call applies value, flags and label first, so a message carrying both a value
         // and choices sets the value before the new choice list.
         base.MapControlData(controlDataInfo, viewModel);

         List<ChoiceViewModel> choices = CreateChoices(controlDataInfo.ChoiceCollection);

         if (!ReferenceEquals(null, choices))
         {
            viewModel.SetChoices(choices);
         }
      }

      private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
      {
         if (ReferenceEquals(null, choiceCollectionInfo))
         {
            return null;
         }

         List<ChoiceViewModel> choices = new List<ChoiceViewModel>();
         // Choices keep their input order and duplicates are kept. For example, two ChoiceInfo
         // entries give two view models in the same order.
         foreach (ChoiceInfo choiceInfo in choiceCollectionInfo.Choices)
         {
            ChoiceViewModel choiceViewModel = new ChoiceViewModel
                                           {
                                              Caption = choiceInfo.Caption,
                                              Tag = choiceInfo.Tag
                                           };

            choices.Add(choiceViewModel);
         }

         return choices;
      }
   }
}
