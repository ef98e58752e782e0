/*
 * Connects a view model to the UI by building view data strings from the model's working copy and
 * writing engineering values back into that working copy. Every read passes an enabled flag that
 * depends on the current user role, and the members are virtual so derived connectors can override
 * them. The source model is never touched here; changes stay in the working copy.
 */
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.UtilityLib;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    public class BaseUiConnector : IUiConnector
    {
        protected readonly BaseViewModel BaseViewModel;
        protected readonly UserRoleProvider UserRoleProvider;

        public BaseUiConnector(BaseViewModel baseViewModel, UserRoleProvider userRoleProvider)
        {
            BaseViewModel = baseViewModel;
            UserRoleProvider = userRoleProvider;
        }
        
        #region IUiConnector Implementation
        public virtual string GetParameterDescription(string parameterId)
        {
            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);

            // The enabled flag is evaluated on each call, so a change of user role shows up on the
            // next request.
            return viewDataBuilder.GetViewData(BaseViewModel.GetWorkingCopy().ParameterAccess.GetParameter(parameterId), IsEnabled());
        }
        
        public virtual string GetViewData()
        {
            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);


            var viewDataString = viewDataBuilder.GetViewData(BaseViewModel.GetWorkingCopy().ParameterAccess.AllParameters, IsEnabled());
            return viewDataString;
        }

        public virtual void SetEngineeringValue(string parameterId, string value)
        {
            var parameter = BaseViewModel.GetWorkingCopy().ParameterAccess.GetParameter(parameterId);

            // The value is passed as a string, and the parameter is passed by reference to the
            // provider.
            ParameterProvider.Instance.SetValue(ref parameter, value);
        }

        #endregion

        #region UI Connector Helpers
        /// <summary>
        /// Wraps the string as the only argument of a ResourceToken.
        /// </summary>
        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        protected ResourceToken T(string token)
        {
            // Passes an empty first argument and the given string as the second.
            return new ResourceToken("", token);
        }

        /// <summary>
        /// Only the Developer role enables the controls; every other role gets false.
        /// </summary>
        protected bool IsEnabled()
        {
            bool isEnabled = false;
            var userRole = UserRoleProvider.GetUserRole();
            if (userRole == TORBEVEX.Interop.Interfaces.UserRole.Developer)
            {
                isEnabled = true;
            }

            return isEnabled;
        }

        #endregion
    }
}
