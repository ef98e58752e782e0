using System.Linq;
using System.Xml.Linq;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.CetDtmInformation;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.IpDhcpSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.NtpClientConfiguration;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.PrmExtendParameters;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SecuritySettings;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SnmpSettings;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings
{
    /// <summary>
    /// The module's EtherNet/IP settings as sub-models. The settings pages edit five of them (IP, Ethernet IO,
    /// security, SNMP, NTP): IsDirty, AllModifiedParametersValid, Apply and Cancel cover those five. The DTM
    /// information and PRM counters are kept by the CET handlers themselves.
    /// </summary>
    public class EipNetworkSettings
    {
        private readonly IpDhcpModel _ipDhcpModel = new IpDhcpModel();
        private readonly EthernetIoModel _ethernetIoModel = new EthernetIoModel();
        private readonly SecurityModel _securityModel = new SecurityModel();
        private readonly SnmpModel _snmpModel = new SnmpModel();
        private readonly NtpClientConfigurationModel _ntpClientConfigurationModel = new NtpClientConfigurationModel();
        private readonly PrmExtendParameterModel _prmExtendParameterModel = new PrmExtendParameterModel();
        private readonly CetDtmInformationModel _cetDtmInformationModel = new CetDtmInformationModel();

        public bool IsDirty => PageModels.Any(model => model.IsDirty);

        public bool AllModifiedParametersValid => PageModels.All(model => model.AllModifiedParametersValid);

        private BaseViewModel[] PageModels => new BaseViewModel[] { _ipDhcpModel, _ethernetIoModel, _securityModel, _snmpModel, _ntpClientConfigurationModel };

        private BaseViewModel[] AllModels => PageModels.Concat(new BaseViewModel[] { _prmExtendParameterModel, _cetDtmInformationModel }).ToArray();

        public IpDhcpModel GetIpDhcpModel() => _ipDhcpModel;

        public EthernetIoModel GetEthernetIoModel() => _ethernetIoModel;

        public SecurityModel GetSecurityModel() => _securityModel;

        public SnmpModel GetSnmpModel() => _snmpModel;

        public NtpClientConfigurationModel GetNtpClientConfigurationModel() => _ntpClientConfigurationModel;

        public PrmExtendParameterModel GetPrmExtendParameterModel() => _prmExtendParameterModel;

        public CetDtmInformationModel GetCetDtmInfoModel() => _cetDtmInformationModel;

        /// <summary>
        /// Writes a value the user entered on a settings page into the working copy of that page's model; on the
        /// Ethernet IO page a task parameter is the selected task's. Unknown views and parameters are ignored.
        /// </summary>
        public void SetParameterValue(string viewId, string parameterId, string value)
        {
            IParameter parameter;
            switch (viewId)
            {
                case "ViewIpDhcp":
                case "ViewGeneral":
                    parameter = _ipDhcpModel.GetParameter(parameterId);
                    break;
                case "ViewEthernetIo":
                    parameter = _ethernetIoModel.GetActualParameter(parameterId);
                    break;
                case "ViewSnmp":
                    parameter = _snmpModel.GetParameter(parameterId);
                    break;
                case "ViewNtpClientConfiguration":
                    parameter = _ntpClientConfigurationModel.GetParameter(parameterId);
                    break;
                default:
                    return;
            }

            ParameterProvider.Instance.SetValue(ref parameter, value);
        }

        public void Apply()
        {
            foreach (var model in PageModels)
            {
                model.CommitChanges();
            }
        }

        public void Cancel()
        {
            foreach (var model in PageModels)
            {
                model.UndoChanges();
            }
        }

        /// <summary>Creates the security groups and takes them as the security model's start.</summary>
        internal void Initialize()
        {
            _securityModel.CreateGroups();
            _securityModel.Initialize();
        }

        internal XElement ToXml()
        {
            return new XElement("EipNetworkSettings", AllModels.Select(model => ParameterModelXml.Save(model, model.Id)));
        }

        internal void Load(XElement element)
        {
            foreach (var model in AllModels)
            {
                ParameterModelXml.Load(model, element.Element(model.Id));
            }
        }
    }
}
