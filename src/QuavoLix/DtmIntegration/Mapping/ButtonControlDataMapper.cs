/*
 * Builds a button view model from its control description and later applies control data to it.
 * CreateViewModel copies the layout, action id and tooltip. MapControlData runs the base mapping
 * first, then replaces the tooltip only when the data carries one.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    internal class ButtonControlDataMapper : ViewModelControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>
    {
        

        public override ButtonControlViewModel CreateViewModel(FdtButtonControlInfo fdtButtonControlInfo)
        {
            var controlViewModel = new ButtonControlViewModel();

            MapLayoutAttributes(controlViewModel, fdtButtonControlInfo);

            controlViewModel.ActionId = fdtButtonControlInfo.ActionId;
            // Reads ReadOnly after MapLayoutAttributes has run, so Enabled starts as its inverse;
            // later changes to ReadOnly do not update Enabled.
            controlViewModel.Enabled = !controlViewModel.ReadOnly;
            controlViewModel.Tooltip = fdtButtonControlInfo.Tooltip;
            return controlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ButtonControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // A null tooltip keeps the one set at creation; an empty string still replaces it.
            if (!ReferenceEquals(null, controlDataInfo.Tooltip))
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }
        }
    }
}
