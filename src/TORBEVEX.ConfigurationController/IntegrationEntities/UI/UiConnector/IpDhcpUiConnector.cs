/*
 * Supplies the view data for the IP/DHCP settings page. It takes all parameters of the base view
 * model's working copy, keeps only the visible ones, and passes them to a ViewDataBuilder along
 * with whether the view is enabled for the current user role setup.
 */
using TORBEVEX.UtilityLib;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.IpDhcpSettings;
using TORBEVEX.ConfigurationModel.Utilities;
using System.Linq;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    public class IpDhcpUiConnector : BaseUiConnector
    {
        public IpDhcpUiConnector( IpDhcpModel ipDhcpModel, UserRoleProvider userRoleProvider )
            : base( ipDhcpModel, userRoleProvider )
        {
        } 
        public override string GetViewData()
        {
            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);

            // The as-cast yields null for parameters that do not implement IBaseProperties, so
            // those are dropped along with hidden ones; the order of AllParameters is kept.
            var parameters = BaseViewModel.GetWorkingCopy().ParameterAccess.AllParameters.Select(parameter => new{parameter, baseProperties = parameter as SydaRio.DtmManager.Parameter.Interfaces.Base.IBaseProperties})
                                          .Where(entry => entry.baseProperties != null && entry.baseProperties.Visible).Select(entry => entry.parameter)
                                          .ToList();

            var viewData = viewDataBuilder.GetViewData(parameters, IsEnabled());

            return viewData;
        }
    }
}
