/*
 * Generic base for mappers that turn layout and data descriptions into control view models.
 * Subclasses implement CreateViewModel and may extend MapControlData and MapLayoutAttributes. The
 * explicit IViewModelControlMapper members cast their untyped arguments to the type parameters and
 * forward to the typed methods. LayoutType and ViewModelType expose the type arguments to callers
 * that hold only the interface.
 */
using System;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
   public abstract class ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> : IViewModelControlMapper
      where TLayoutInfo : FdtControlInfo
      where TControlInfo : ControlDataInfo
      where TViewModel : ControlViewModel
   {
      #region Constructor

      protected ViewModelControlMapper()
      {
      }

      #endregion  // Constructor

      #region Properties

      public Type LayoutType
      {
         get { return typeof (TLayoutInfo); }
      }

      public Type ViewModelType
      {
         get { return typeof (TViewModel); }
      }

      #endregion  // Properties

      #region Methods

      public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
      {
         // Enabled changes only when it is specified, and Label only when it is non-null; a data
         // update can therefore leave both unchanged.
         if (controlDataInfo.EnabledSpecified)
         {
            controlViewModel.Enabled = controlDataInfo.Enabled;
         }

         if (!(ReferenceEquals(null, controlDataInfo.Label)))
         {
            controlViewModel.Label = controlDataInfo.Label;
         }
      }

      ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
      {
         // The cast throws InvalidCastException when the layout object is not a TLayoutInfo.
         return CreateViewModel((TLayoutInfo)fdtControlInfo);
      }

      void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel)
      {
         // Both casts throw InvalidCastException if the caller passes data or a view model of
         // another type.
         MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
      }

      public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

      #endregion  // methods

      protected IValidator CreateValidator(ValidatorInfo validatorInfo)
      {
         // Returns null when no validator info is given, and also when Type matches neither known
         // string.
         if (ReferenceEquals(null, validatorInfo))
         {
            return null;
         }

         IValidator validator = null;

         if (validatorInfo.Type == "numericRange")
         {
            // Convert.ToInt64 turns a null bound into 0. For example, Min "-10" and Max "50" give
            // a signed range from -10 to 50.
            long min = Convert.ToInt64(validatorInfo.Min);
            long max = Convert.ToInt64(validatorInfo.Max);
            validator = new ValidatorNumericRangeSigned(min, max);
         }
         else if (validatorInfo.Type == "numericRange_double")
         {
            // The same bounds read as doubles, so fractional limits such as 0.5 are kept.
            double min = Convert.ToDouble(validatorInfo.Min);
            double max = Convert.ToDouble(validatorInfo.Max);
            validator = new ValidatorNumericRangeDouble(min, max);
         }

         return validator;
      }

      protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
      {
         controlViewModel.Tag = fdtControlInfo.Tag;
         // ReadOnly is the inverse of the layout's Enabled, so Enabled=false gives ReadOnly=true.
         // The view model's Enabled is left to MapControlData.
         controlViewModel.ReadOnly = !fdtControlInfo.Enabled;
         controlViewModel.Label = fdtControlInfo.Label;

         // Position fields are copied only when a Location is present; otherwise the view model
         // keeps its default placement.
         if (fdtControlInfo.Location != null)
         {
            controlViewModel.Column = fdtControlInfo.Location.Column;
            controlViewModel.LocationX = fdtControlInfo.Location.LocationX;
            controlViewModel.LocationY = fdtControlInfo.Location.LocationY;
            controlViewModel.NewRow = fdtControlInfo.Location.NewRow;
         }
      }
   }
}
