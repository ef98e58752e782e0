/*
 * Creates an IP address view model that carries only the shared layout attributes; no size, label
 * or validator settings are copied from the layout.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    internal class IpAddressControlDataMapper : ParameterControlDataMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>
    {
        public override IpAddressControlViewModel CreateViewModel(FdtIpAddressControlInfo layoutInfo)
        {
            IpAddressControlViewModel viewModel = new IpAddressControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            return viewModel;
        }
    }
}
