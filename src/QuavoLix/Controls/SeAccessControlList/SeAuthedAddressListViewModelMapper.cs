/*
 * Builds and fills the view model for an authorized-address list control. CreateViewModel copies
 * layout attributes and the enabled flag from the layout entity. MapControlData later replaces the
 * data source with address info deserialized from the control data XML.
 */
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using QuavoLix.DtmIntegration.Mapping;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace QuavoLix.Controls.SeAccessControlList
{
    class SeAuthedAddressListViewModelMapper
        : ParameterControlDataMapper<SeAuthedAddressListXmlEntity, ControlDataInfo, SeAuthedAddressListViewModel>
    {
        public override SeAuthedAddressListViewModel CreateViewModel(SeAuthedAddressListXmlEntity layoutInfo)
        {
            var viewModel = new SeAuthedAddressListViewModel ();
            MapLayoutAttributes(viewModel, layoutInfo);
            // When the layout declares a data source, only an empty AuthedAddressesInfo
            // placeholder is created here; the real addresses arrive through MapControlData.
            if (layoutInfo.DataSource != null)
            {
                viewModel.DataSource = new AuthedAddressesInfo();
            }
            viewModel.Enabled = layoutInfo.Enabled;
            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, SeAuthedAddressListViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);
            controlViewModel.DataSource = (AuthedAddressesInfo) FxmXmlSerializer.Deserialize(typeof (AuthedAddressesInfo),
                                                           controlDataInfo.DataSource);
        }
    }
}
