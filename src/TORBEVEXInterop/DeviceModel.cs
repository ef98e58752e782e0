using System;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using NativeHost;
using TORBEVEX.ConfigurationController;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.AuditTrail;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEXInterfacesLib;
using ZallanexElectric.Cet.FrameDtm;

namespace TORBEVEXInterop
{
    /// <summary>
    /// The DTM object: wraps the frame's native services in their proxies, sets up the configuration controller over
    /// the settings file and offers the window its interfaces. It hosts the UI update service itself, passing each
    /// update to the registered window, and locks its data set for the window that asks first.
    /// </summary>
    public class DeviceModel : IDtm, IFXMConfigDataAccess, IDTMBaseServices, IOnlineHelp, IUpdateUiHost, ICetDtmCore
    {
        private const string ItemKeyLayoutDescription = "ConfigLayoutDescription";

        private readonly LanguageSupportProxy _languageSupport;
        private readonly DtmInfoProxy _dtmInfo;
        private readonly IFdtContainer _frame;
        private IUpdateUI _window;
        private string _dataSetLockedBy;

        public unsafe DeviceModel(string settingsPath, CLanguageSupport* languageSupport, CLogger* logger, IDtmInfoService* dtmInfo,
            IUserDialogStub* userDialog, IDtmNotificationStub* notification, IAuditTrailStub* auditTrail,
            IEtherNetIPBusInformationStub* busInformation, IChannelAdministrationStub* channelAdministration,
            IUnityProEventLogger* eventLogger, ICetControlFrameIONamingHandler* ioNaming, IFrameModification* frameModification,
            IFdtContainer frame)
        {
            _frame = frame;
            _languageSupport = new LanguageSupportProxy(languageSupport);
            _dtmInfo = new DtmInfoProxy(dtmInfo);
            Controller = new ConfigurationController();
            Controller.Initialize(_languageSupport, new LoggerProxy(logger), new UpdateUiServiceProxy(IUpdateUiService.Create(this)),
                new UserDialogProxy(userDialog), _dtmInfo, new ChannelAdministrationProxy(channelAdministration),
                new DtmNotificationProxy(notification), new EipBusInformationProxy(busInformation), new CetControlIoNamingProxy(ioNaming),
                new CetControlFrameModificationProxy(frameModification), settingsPath, new AuditTrailHandler(new AuditTrailProxy(auditTrail)),
                new UnityEventLoggerProxy(eventLogger));
        }

        /// <summary>The configuration logic the frame's calls (persistence, documentation, IO export, CET) go to.</summary>
        public ConfigurationController Controller { get; }

        public void OnUpdateUi(int reason, string details)
        {
            _window?.UpdateUI(reason, details);
        }

        public void Apply() => Controller.UiConnectorProxy.Apply();

        public void Discard(ref bool canClose) => canClose = Controller.UiConnectorProxy.Cancel();

        public void Close(bool canApply) => Controller.UiConnectorProxy.Close(canApply);

        public string GetLayoutDescription() => Controller.UiConnectorProxy.GetLayoutDescription();

        public string GetViewData(string viewId) => Controller.UiConnectorProxy.GetViewData(viewId);

        public string GetParameterDescription(string viewId, string parameterId) =>
            Controller.UiConnectorProxy.GetParameterDescription(viewId, parameterId);

        public void SetEngineeringValue(string viewId, string parameterId, string value) =>
            Controller.UiConnectorProxy.SetEngineeringValue(viewId, parameterId, value);

        public void AddEngineeringParameter(string viewId, string parameterXml) =>
            Controller.UiConnectorProxy.AddEngineeringParameter(viewId, parameterXml);

        public void DeleteEngineeringParameter(string viewId, string parameterXml) =>
            Controller.UiConnectorProxy.DeleteEngineeringParameter(viewId, parameterXml);

        public void TriggerAction(string viewId, string parameterId, int actionId) =>
            Controller.UiConnectorProxy.TriggerAction(viewId, parameterId, actionId);

        public string GetVariablesInfoByPage(string slaveDeviceId, int pageId) =>
            Controller.UiConnectorProxy.GetVariablesInfoByPage(slaveDeviceId, pageId);

        public void AddVariables(string slaveDeviceId, string variableInfoXml) =>
            Controller.UiConnectorProxy.AddVariables(slaveDeviceId, variableInfoXml);

        public void EditVariables(string slaveDeviceId, string variableInfoXml) =>
            Controller.UiConnectorProxy.EditVariables(slaveDeviceId, variableInfoXml);

        public void DeleteVariables(string slaveDeviceId, string variableInfoXml) =>
            Controller.UiConnectorProxy.DeleteVariables(slaveDeviceId, variableInfoXml);

        public void EditDefaultRootName(string slaveDeviceId, string variableInfoXml) =>
            Controller.UiConnectorProxy.EditDefaultRootName(slaveDeviceId, variableInfoXml);

        public string GetNLSString(string id) => _languageSupport.GetNlsString(id);

        /// <summary>
        /// Keeps the window for the UI updates; locks the data set for it when asked and no other window holds it, and
        /// answers whether it did.
        /// </summary>
        public bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet)
        {
            _window = control as IUpdateUI;
            if (lockDataSet && _dataSetLockedBy == null)
            {
                _dataSetLockedBy = invokeId;
                return true;
            }
            return false;
        }

        public void UnregisterActiveXControl(string invokeId, bool releaseDataSet)
        {
            _window = null;
            if (releaseDataSet && _dataSetLockedBy == invokeId)
            {
                _dataSetLockedBy = null;
            }
        }

        public void CloseRequest(string invokeId)
        {
            _frame.CloseActiveXControlRequest(invokeId);
        }

        /// <summary>The frame's DTM info with the DTM's own identity: its tag as name, the product name as device description.</summary>
        public string GetDTMInfo()
        {
            DtmInfo info = new XmlEntityDeserializer().ReadDtmStatusInfo(_dtmInfo.GetDtmInfo());
            info.DtmName = Controller.DtmInformationHandler.GetDtmTag();
            info.DeviceDescription = SettingFileAccess.SettingsReader.GetDeviceIdentityInfo().ProductName;
            return FxmXmlSerializer.Serialize(info);
        }

        /// <summary>The layout XML for "ConfigLayoutDescription"; null for other keys.</summary>
        public object GetItem(string key) => key == ItemKeyLayoutDescription ? GetLayoutDescription() : null;

        /// <summary>The DTM has no items a window may set: any key is refused.</summary>
        public void SetItem(string key, object value)
        {
            throw new ArgumentException("The DTM has no settable item " + key, nameof(key));
        }

        public void DisplayHelp(uint helpContextId)
        {
            _frame.ShowHelp(helpContextId);
        }

        /// <summary>The frame the DTM was given, when it is a CET frame; null otherwise.</summary>
        public ICetFrame GetCetFrame() => _frame as ICetFrame;

        /// <summary>The DTM's system tag.</summary>
        public string GetDtmID() => Controller.DtmInformationHandler.GetDtmInfo().Id;
    }
}
