/*
 * Adds parameter fields to the generic control mapping. On data updates it copies value, unit,
 * flags, semantic error, tooltip and visibility; on layout it copies tooltip and unit. Data fields
 * are applied only when present: references when non-null, and bool flags when their Specified
 * companion is true. A partial update therefore leaves every other property as it was.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
   internal abstract class ParameterControlDataMapper<TLayoutInfo, TControlInfo, TViewModel> : ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
      where TLayoutInfo : FdtParameterControlInfo
      where TControlInfo : ControlDataInfo
      where TViewModel : ParameterControlViewModel
   {
      public override void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
      {
         // The base class maps Enabled and Label before the parameter fields.
         base.MapControlData(controlDataInfo, controlViewModel);

         if (!ReferenceEquals(null, controlDataInfo.Value))
         {
            // The value is passed as text and the view model does the conversion. Only null is
            // skipped, so an empty string is still applied.
            controlViewModel.ApplyValueFromString(controlDataInfo.Value);
         }

         if (!ReferenceEquals(null, controlDataInfo.Unit))
         {
            controlViewModel.Unit = controlDataInfo.Unit;
         }

         // The Specified flag separates "absent" from false. Modified=false with
         // ModifiedSpecified=false changes nothing.
         if (controlDataInfo.ModifiedSpecified)
         {
            controlViewModel.Modified = controlDataInfo.Modified;
         }

         if (controlDataInfo.RefreshingSpecified)
         {
            controlViewModel.Refreshing = controlDataInfo.Refreshing;
         }

         if (controlDataInfo.AvailableSpecified)
         {
            controlViewModel.Available = controlDataInfo.Available;
         }

         if (!(ReferenceEquals(null, controlDataInfo.SemanticError)))
         {
            controlViewModel.SemanticError = controlDataInfo.SemanticError;
         }

         if (!(ReferenceEquals(null, controlDataInfo.Tooltip)))
         {
            controlViewModel.Tooltip = controlDataInfo.Tooltip;
         }

         if (controlDataInfo.VisibleSpecified)
         {
            controlViewModel.Visible = controlDataInfo.Visible;
         }
      }

      protected override void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
      {
         base.MapLayoutAttributes(controlViewModel, fdtControlInfo);

         // Unlike the data path, layout mapping copies tooltip and unit unconditionally, so a null
         // in the layout writes null.
         controlViewModel.Tooltip = fdtControlInfo.Tooltip;
         controlViewModel.Unit = fdtControlInfo.Unit;
      }
   }
}
