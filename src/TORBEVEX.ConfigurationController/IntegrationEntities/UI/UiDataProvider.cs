/*
 * Routes UI requests keyed by a view id string to the connector or model that owns that view.
 * Initialize must run before the other calls, because it creates the long-lived connectors for the
 * network settings views and stores the services that later go to per-device connectors. Slave
 * device views are found by scanning the topology's slave devices for a matching IoModel or
 * VariableEditorController id, and a new SlaveDeviceIoUiConnector is built for each such request.
 * After an action with id 0, the view data is rebuilt and pushed to the UI as a full refresh.
 */
using TORBEVEX.ConfigurationController.IntegrationEntities.Modification;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.Exceptions;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI
{
    class UiDataProvider
    {
        /// <summary>
        /// Source of the network settings models and of the slave device list; assigned once in the
        /// constructor.
        /// </summary>
        private readonly ConfigurationParameterModel _configurationParameterModel;
        /// <summary>
        /// Created in Initialize; builds the variable editor view data for a slave device.
        /// </summary>
        private VariableEditorDataProvider _variableEditorDataProvider;

        public UiDataProvider( ConfigurationParameterModel parameterModel )
        {
            _configurationParameterModel = parameterModel;
        }

        /// <summary>
        /// Until this runs, the connector fields and the stored services are null, so the view
        /// routing methods below depend on it having been called first.
        /// </summary>
        public void Initialize( UserRoleProvider userRoleProvider, IUiUpdateService uiUpdateService, ICetControlIoNamingHandler cetControlIoNamingHandler, ActionState actionState, ModificationManager modificationManager )
        {
            _modificationManager = modificationManager;
            _actionState = actionState;
            _userRoleProvider = userRoleProvider;
            _uiUpdateService = uiUpdateService;
            _cetControlIoNamingHandler = cetControlIoNamingHandler;

            _variableEditorDataProvider = new VariableEditorDataProvider();
            _variableEditorDataProvider.Initialize( userRoleProvider );

            // Each of these connectors is created once here and reused by every later request,
            // bound to the model objects fetched at this moment.
            _ethernetIoUiConnector = new EthernetIoUiConnector( _configurationParameterModel.EipNetworkSettings.GetEthernetIoModel(),userRoleProvider );
            _ipDhcpUiConnector = new IpDhcpUiConnector( _configurationParameterModel.EipNetworkSettings.GetIpDhcpModel(), userRoleProvider );
            _deviceListUiConnector = new DeviceListUiConnector { SlaveDevices = _configurationParameterModel.TopologyConfiguration.SlaveDevices };
            _snmpUiConnector = new SnmpUiConnector( _configurationParameterModel.EipNetworkSettings.GetSnmpModel(), userRoleProvider ,_uiUpdateService );
            _securityUiConnector = new SecurityUiConnector( _configurationParameterModel.EipNetworkSettings.GetSecurityModel(), userRoleProvider, _uiUpdateService );
            _ntpClientConfigurationUiConnector = new NtpClientConfigurationUiConnector(_configurationParameterModel.EipNetworkSettings.GetNtpClientConfigurationModel(), userRoleProvider, _uiUpdateService);
        }

        /// <summary>
        /// Returns string.Empty when no branch matches, or when no slave device has the given
        /// IoModel id. Device IO views are matched by substring first; all other views use exact,
        /// case-sensitive comparison.
        /// </summary>
        public string GetParameterDescription( string viewId, string parameterId )
        {
            var description = string.Empty;

            // Because this is a substring test, any id containing "ViewDeviceIo" takes this branch
            // and never reaches the exact matches below, even if no device matches it.
            if ( viewId.Contains( "ViewDeviceIo" ) )
            {
                foreach ( var slaveDevice in _configurationParameterModel.TopologyConfiguration.SlaveDevices )
                {
                    if ( slaveDevice.IoModel.Id == viewId )
                    {
                        // The modification manager argument is null here; only TriggerAction
                        // passes the real one to this connector.
                        var slaveDeviceIoProvider = new SlaveDeviceIoUiConnector( slaveDevice.IoModel, _userRoleProvider, _cetControlIoNamingHandler, _actionState, null );
                        description = slaveDeviceIoProvider.GetParameterDescription( parameterId );
                        break;
                    }
                }
            }

            else if ( string.Equals( viewId, "ViewEthernetIo" ) )
            {
                description = _ethernetIoUiConnector.GetParameterDescription( parameterId );
            }

            else if ( string.Equals( viewId, "ViewIpDhcp" ) || string.Equals( viewId, "ViewGeneral" ) )
            {
                description = _ipDhcpUiConnector.GetParameterDescription( parameterId );
            }

            else if ( string.Equals( viewId, "ViewSecurity" ) )
            {
                description = _securityUiConnector.GetParameterDescription( parameterId );
            }

            else if ( string.Equals( viewId, "ViewSnmp" ) )
            {
                description = _snmpUiConnector.GetParameterDescription( parameterId );
            }

            else if (string.Equals(viewId, "ViewNtpClientConfiguration"))
            {
                description = _ntpClientConfigurationUiConnector.GetParameterDescription(parameterId);
            }

            return description;
        }

        /// <summary>
        /// Returns an empty string when nothing matches. Unlike the other routing methods, this one
        /// applies no "ViewDeviceIo" substring test: any id not listed falls through to the slave
        /// device scan, which checks both the IoModel id and the variable editor id.
        /// </summary>
        public string GetViewData( string viewId )
        {
            var viewData = "";

            if ( viewId == "ViewDeviceList" )
            {
                viewData = _deviceListUiConnector.GetViewData();
            }

            else if ( string.Equals( viewId, "ViewIpDhcp" ) || string.Equals( viewId, "ViewGeneral" ) )
            {
                viewData = _ipDhcpUiConnector.GetViewData();
            }

            else if ( string.Equals( viewId, "ViewEthernetIo" ) )
            {
                viewData = _ethernetIoUiConnector.GetViewData();
            }

            else if ( string.Equals( viewId, "ViewSnmp" ) )
            {
                viewData = _snmpUiConnector.GetViewData();
            }

            else if(string.Equals(viewId, "ViewSecurity"))
            {
                viewData = _securityUiConnector.GetViewData();
            }
            else if (string.Equals(viewId, "ViewNtpClientConfiguration"))
            {
                viewData = _ntpClientConfigurationUiConnector.GetViewData();
            }
            else
            {

                // If one device's IoModel id and variable editor id both equal viewId, the
                // variable editor data overwrites the IO data, since both checks run before the
                // break.
                var viewFound = false;
                foreach (var slaveDevice in _configurationParameterModel.TopologyConfiguration.SlaveDevices)
                {
                    if ( slaveDevice.IoModel.Id == viewId )
                    {
                        var slaveDeviceIoProvider = new SlaveDeviceIoUiConnector( slaveDevice.IoModel, _userRoleProvider, _cetControlIoNamingHandler, _actionState, null );
                        viewData = slaveDeviceIoProvider.GetViewData();
                        viewFound = true;

                    }
                    if ( slaveDevice.VariableEditorController.Id == viewId )
                    {
                        viewData = _variableEditorDataProvider.BuildVariableEditorViewData( slaveDevice, 4 );
                        viewFound = true;
                    }

                    // Stops at the first device with a match, so a later device with the same id
                    // is never consulted.
                    if ( viewFound ) break;
                }

            }

            return viewData;
        }

        /// <summary>
        /// Device IO views write to the matching device's IoModel, any id containing "ViewSecurity"
        /// goes to the security connector, and every other id, unknown ones included, is passed
        /// with its view id to EipNetworkSettings.SetParameterValue. An id containing
        /// "ViewDeviceIo" with no matching device is ignored without error.
        /// </summary>
        public void SetEngineeringValue( string viewId, string parameterId, string value )
        {
            if ( viewId.Contains( "ViewDeviceIo" ) )
            {
                foreach ( var slaveDevice in _configurationParameterModel.TopologyConfiguration.SlaveDevices )
                {
                    if ( slaveDevice.IoModel.Id == viewId )
                    {
                        slaveDevice.IoModel.SetEngineeringValue( parameterId, value );
                        break;
                    }
                }
            }

            else if(viewId.Contains("ViewSecurity"))
                _securityUiConnector.SetEngineeringValue(parameterId, value);
            
            else
                _configurationParameterModel.EipNetworkSettings.SetParameterValue( viewId, parameterId, value );
        }

        /// <summary>
        /// Reads straight from the Ethernet IO connector without any view routing, so it needs
        /// Initialize to have run.
        /// </summary>
        public string GetEthernetIoParameterValue( string parameterId )
        {
            return _ethernetIoUiConnector.GetParameterValue( parameterId );
        }

        /// <summary>
        /// Only the "ViewSecurity" view accepts added parameters; other view ids are ignored.
        /// </summary>
        public void AddEngineeringParameter( string viewid, string parameterInfoXml )
        {
            if ( string.Equals( viewid, "ViewSecurity" ) )
                _securityUiConnector.AddParameter( parameterInfoXml );
        }

        /// <summary>
        /// Only the "ViewSecurity" view supports deleting parameters; other view ids are ignored.
        /// </summary>
        public void DeleteEngineeringParameter( string viewId, string parameterInfoXml )
        {
            if ( string.Equals( viewId, "ViewSecurity" ) )
                _securityUiConnector.DeleteParameter( parameterInfoXml );

        }

        /// <summary>
        /// Dispatches the action to a device IO view or the security view, then runs the refresh
        /// step whatever the view was, so an id that matches nothing still gets a refresh for
        /// action 0.
        /// </summary>
        public void TriggerAction( string viewId, string parameterId, int actionId )
        {
            if ( viewId.Contains( "ViewDeviceIo" ) )
            {
                foreach ( var slaveDevice in _configurationParameterModel.TopologyConfiguration.SlaveDevices )
                {
                    if( slaveDevice.IoModel.Id == viewId )
                    {
                        // Unlike the read-only lookups, this connector receives the modification
                        // manager.
                        var slaveDeviceIoProvider = new SlaveDeviceIoUiConnector( slaveDevice.IoModel, _userRoleProvider, _cetControlIoNamingHandler, _actionState, _modificationManager );
                        slaveDeviceIoProvider.TriggerAction( parameterId, actionId );
                        break;
                    }
                }
            }

            else if(string.Equals(viewId, "ViewSecurity"))
            {
                _securityUiConnector.TriggerAction( parameterId, actionId );
            }

            // Runs after the action so the rebuilt view data already reflects its effect.
            UpdateUiAfterTriggerAction( viewId, actionId );
        }

        /// <summary>
        /// Only action id 0 causes a refresh: the whole view is rebuilt through GetViewData and
        /// sent with RefreshAll. Any other action id causes no refresh here.
        /// </summary>
        private void UpdateUiAfterTriggerAction( string viewId, int actionId )
        {
            if (actionId == 0 )
            {
                var viewData = GetViewData( viewId );
                _uiUpdateService.OnUpdateUi( (int)UiInteropRefreshType.RefreshAll, viewData );
            }
        }

        /// <summary>
        /// All connector fields are assigned in Initialize and stay null before it.
        /// </summary>
        private SnmpUiConnector _snmpUiConnector;
        private IpDhcpUiConnector _ipDhcpUiConnector;
        private EthernetIoUiConnector _ethernetIoUiConnector;
        private SecurityUiConnector _securityUiConnector;
        private DeviceListUiConnector _deviceListUiConnector;
        private NtpClientConfigurationUiConnector _ntpClientConfigurationUiConnector;
        /// <summary>
        /// These services are kept from Initialize so a SlaveDeviceIoUiConnector can be built on
        /// each device view request.
        /// </summary>
        private UserRoleProvider _userRoleProvider;
        private IUiUpdateService _uiUpdateService;
        private ICetControlIoNamingHandler _cetControlIoNamingHandler;
        private ActionState _actionState;
        private ModificationManager _modificationManager;
    }
}
