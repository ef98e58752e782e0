using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.ConfigModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using QuavoLix.DtmIntegration.Mapping;

namespace QuavoLix.Controls.SeDeviceList
{
    /// <summary>
    /// <see cref="ViewModelControlMapper{TLayout, TControlData, TViewModel}"/> for <see cref="SeDeviceListViewModel"/>.
    /// </summary>
    public class SeDeviceListViewModelMapper : ViewModelControlMapper<SeDeviceListXmlEntity, ControlDataInfo, SeDeviceListViewModel>
    {
        /// <summary>
        /// Creates the viewmodel.
        /// </summary>
        /// <param name="layoutInfo">The layout information.</param>
        /// <returns></returns>
        public override SeDeviceListViewModel CreateViewModel(SeDeviceListXmlEntity layoutInfo)
        {
            var viewModel = new SeDeviceListViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            // Layout only decides whether a data source exists; it starts as an empty list and is
            // filled from control data.
            if (layoutInfo.DataSource != null)
            {
                viewModel.DataSource = new SlaveDeviceList();
            }

            viewModel.Enabled = layoutInfo.Enabled;

            return viewModel;
        }

        /// <summary>
        /// Maps the control data.
        /// </summary>
        /// <param name="controlDataInfo">The control data information.</param>
        /// <param name="controlViewModel">The control viewmodel.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, SeDeviceListViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);
            // The data source is always replaced from control data, even when layout gave none;
            // deserialization failures surface from FxmXmlSerializer.
            controlViewModel.DataSource = (SlaveDeviceList)FxmXmlSerializer.Deserialize(typeof(SlaveDeviceList), controlDataInfo.DataSource);
        }
    }
}
