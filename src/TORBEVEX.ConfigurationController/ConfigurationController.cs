/*
 * Sets up and coordinates the configuration model and its helper objects. The constructor creates
 * the model, the UI proxy, the IO exporter and the process data. Initialize then wires in host
 * services and builds the remaining handlers in a fixed order. LoadFromXml and WriteToXml restore
 * and persist the model, and tag, documentation and action queries are delegated to those
 * handlers. A shared ActionState marks the initialize and load phases so that connectors and
 * handlers receiving it can tell them apart from normal editing.
 */
using System;
using TORBEVEX.ConfigurationController.Cet;
using TORBEVEX.ConfigurationController.IntegrationEntities;
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport;
using TORBEVEX.ConfigurationController.IntegrationEntities.Modification;
using TORBEVEX.ConfigurationController.IntegrationEntities.Printing;
using TORBEVEX.ConfigurationController.IntegrationEntities.SupportedActions;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector;
using TORBEVEX.ConfigurationDataTypes;
using SydaRio.DtmManager.Parameter;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.PrmExtendParameters;
using TORBEVEX.ConfigurationModel.Utilities;
using TORBEVEX.Exceptions;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport;
using TORBEVEX.UtilityLib.AuditTrail;
using SydaRio.DtmManager.Parameter.Types;

using Fdt.Dtm.Cip.EtherNetIP;
using Fdt.Dtm.Network.Cip;

using Message = TORBEVEX.GeneratedDataModel.Message;


namespace TORBEVEX.ConfigurationController
{
    public class ConfigurationController
    {
        /// <summary>
        /// Passed to connectors, the UI proxy and the CAN importer. It is set to Initialize or
        /// LoadPersistence only for the length of those phases and set back to Default afterwards.
        /// </summary>
        private readonly ActionState _actionState;
        private UserRoleProvider _userRoleProvider;
        private ICetControlIoNamingHandler _cetControlIoNamingHandler;

        /// <summary>
        /// Backing field for IncrementalSetConfigurationCalled; this class only stores it.
        /// </summary>
        private bool _incrementalSetConfigurationCalled;
        /// <summary>
        /// Flag to indicate if the SetConfiguration has been called by the engineering.
        /// This is only true, if the IncrementalSetConfiguration of the SetGetConfiguration interface is called
        /// </summary>
        public bool IncrementalSetConfigurationCalled
        {
            get { return _incrementalSetConfigurationCalled; }
            set { _incrementalSetConfigurationCalled = value; }
        }

        /// <summary>
        /// ModificationManager, CetControlInterfaceHandler, DtmInformationHandler and the other
        /// handlers stay null until Initialize runs, so the tag, load and documentation methods
        /// need Initialize first.
        /// </summary>
        public ConfigurationController()
        {
            _actionState = new ActionState();
            ConfigurationModel = new ConfigurationParameterModel();
            UiConnectorProxy = new UiConnectorProxy(this);
            IoInfoExporter = new IoInfoExporter(this);
            ProcessData = new CipProcessData();
        }

        /// <summary>
        /// Assigns the static LanguageProxy, Logger and SettingsReader before building anything,
        /// because PrmDataHelper and CreateDeviceScanInfo read the settings reader. The action
        /// state is Initialize throughout the try block and Default afterwards.
        /// </summary>
        public void Initialize(ILanguageSupport languageSupport, ILogger logger, IUiUpdateService updateUiService, IUserDialogService userDialogService, IDtmInfoProvider dtmInfoProvider, IChannelAdministration channelAdministration, IDtmNotification dtmNotification, IEipBusInformation eipBusInformation, ICetControlIoNamingHandler cetControlIoNamingHandler, IFrameModificationValidator frameModificationValidator, string dtmConfigFilePath, AuditTrailHandler auditTrailHandler, IUnityEventLogger unityEventLogger)
        {
            UserDialogService = userDialogService;
            AuditTrailHandler = auditTrailHandler;

            LanguageProxy.LanguageSupport = languageSupport;

            Logger.LoggerInstance = logger;
            SettingFileAccess.SettingsReader = new DtmSettingsReader(dtmConfigFilePath);
            _cetControlIoNamingHandler = cetControlIoNamingHandler;

            _actionState.SetActionState(ActionStates.Initialize);

            try
            {
                // Created before ConfigurationModel.Initialize, so it takes the PRM and Ethernet
                // IO model objects as they exist before the configuration file is applied.
                var prmDataHelper = new PrmDataHelper(ConfigurationModel);

                ConfigurationModel.Initialize(dtmConfigFilePath);

                // Built from the last modification of the initialized model; the interface
                // handler, connectors, UI proxy and importer all receive this instance.
                ModificationManager = new ModificationManager(ConfigurationModel.LastModification, frameModificationValidator, this, dtmNotification);

                CetControlInterfaceHandler = new CetControlInterfaceHandler(this, updateUiService, userDialogService, ModificationManager, dtmNotification);
                // The supported profile is set before any parameter initialization below.
                CetControlInterfaceHandler.InitializeSupportedProfile();


                // PRM parameters are registered before the single-entry-point parameters and the
                // parameter rules, so those steps can find them.
                prmDataHelper.InitializePrmParameters();
                CetControlInterfaceHandler.InitializeSingleEntryPointParameters();

                CetControlInterfaceHandler.InitializeParameterRules();

                _userRoleProvider = new UserRoleProvider(dtmInfoProvider);

                DtmInformationHandler = new DtmInformationHandler(this, dtmNotification);
                DtmInformationHandler.InitializeDtmInformationParameters();

                // A throwaway connector with two null arguments, used only to attach validations
                // to the topology configuration.
                SlaveDeviceIoUiConnector connector = new SlaveDeviceIoUiConnector(null, null, _cetControlIoNamingHandler, _actionState, ModificationManager);
                connector.AddValidations(ConfigurationModel.TopologyConfiguration);

                // Receives the shared ModificationManager and action state, so UI edits go through
                // the same modification tracking.
                UiConnectorProxy.Initialize(dtmNotification, _userRoleProvider, userDialogService, updateUiService, cetControlIoNamingHandler, dtmInfoProvider, ModificationManager, _actionState, IoInfoExporter);

                IoInfoExporter.Initialize(channelAdministration, eipBusInformation);

                // Constructed after the IO exporter and UI proxy are initialized, since it is
                // given both.
                CanConfigurationImporter = new CanConfigurationImporter(this, IoInfoExporter, dtmNotification, updateUiService, _cetControlIoNamingHandler, ModificationManager, _actionState, UiConnectorProxy);

                // Publishes the device identity built from the settings file to the EtherNet/IP
                // bus information service.
                eipBusInformation.SetDeviceIdentity(CreateDeviceScanInfo());
            }
            catch (Exception e)
            {
                var fe = new FxmException("Failed to initialize Configuration model", e);
                FxmExceptionHandler.LogException(fe);
            }

            _actionState.SetActionState(ActionStates.Default);
        }

        public ConfigurationParameterModel ConfigurationModel { get; private set; }

        public UiConnectorProxy UiConnectorProxy { get; private set; }

        public IoInfoExporter IoInfoExporter { get; private set; }

        public CipProcessData ProcessData { get; set; }

        public ModificationManager ModificationManager { get;  private set; }

        public CetControlInterfaceHandler CetControlInterfaceHandler { get; private set; }

        public CanConfigurationImporter CanConfigurationImporter { get; private set; }

        public AuditTrailHandler AuditTrailHandler { get; private set; }

        public bool IsDtmLoadFromPersistence { get; private set; }

        public DtmInformationHandler DtmInformationHandler { get; private set; }

        public IUserDialogService UserDialogService { get; private set; }

        /// <summary>
        /// The dirty state is the model's StorageOfDataRequired flag; ResetDirtyFlag clears the
        /// same flag.
        /// </summary>
        public bool IsDirty()
        {
            return ConfigurationModel.StorageOfDataRequired;
        }

        public void ResetDirtyFlag()
        {
            ConfigurationModel.StorageOfDataRequired = false;
        }

        /// <summary>
        /// Returns the model's serialized XML, or an empty string if saving throws, after logging
        /// the error.
        /// </summary>
        public string WriteToXml()
        {
            try
            {
                return ConfigurationModel.Save();
            }
            catch (Exception e)
            {
                var fe = new FxmException("Failed to persist configuration model", e);
                FxmExceptionHandler.LogException(fe);
                return "";
            }
        }

        /// <summary>
        /// IsDtmLoadFromPersistence is set before loading and stays true even if the load fails.
        /// </summary>
        public void LoadFromXml(string persistedDataXml)
        {
            try
            {
                IsDtmLoadFromPersistence = true;
                _actionState.SetActionState(ActionStates.LoadPersistence);

                ConfigurationModel.Load(persistedDataXml);

                // Unlike the connector in Initialize, this one gets no ModificationManager, so
                // loading adds validations without modification tracking.
                SlaveDeviceIoUiConnector connector = new SlaveDeviceIoUiConnector(null, null, _cetControlIoNamingHandler, _actionState, null);
                connector.AddValidations(ConfigurationModel.TopologyConfiguration);

                // Default is restored before the rules and task are refreshed, so those steps do
                // not run in the LoadPersistence state; if the load throws, the catch restores it.
                _actionState.SetActionState(ActionStates.Default);

                CetControlInterfaceHandler.GetCetParameterRuleHandler().AddPersistenceTaskRules();
                CetControlInterfaceHandler.GetSingleEntryPointHandler().GetTaskHandler().UpdateCurrentSelectedTaskForPersistence();

                // Marks the interface handler as loaded from a project before the IO info is
                // exported again.
                CetControlInterfaceHandler.DtmLoadedFromProject = true;
                IoInfoExporter.ExportIoInfo();

                // Runs last, after the persisted model and the rules are in place.
                ModificationManager.RemoveActionListsFromProcessImage(true);
            }
            catch (Exception e)
            {
                _actionState.SetActionState(ActionStates.Default);
                var fe = new FxmException("Failed to load persistent data of configuration model", e);
                FxmExceptionHandler.LogException(fe);
            }
        }

        /// <summary>
        /// Uses the current DTM tag from DtmInformationHandler, so Initialize must have completed.
        /// </summary>
        public string GetDocumentationXml(string configFilePath)
        {
            var documentationHandler = new ConfigurationPrinter(UiConnectorProxy);
            return documentationHandler.GetDocumentationXml(configFilePath, DtmInformationHandler.GetDtmTag());
        }

        public void UpdateParameterDocument()
        {
            IoInfoExporter.ExportIoInfo();
        }

        public bool SetDtmTagAndSystemTag(string dtmTag, string dtmSystemTag)
        {
            // The system tag is passed to the ModificationManager and the dialog service gets the
            // tag before validation; the information handler stores the system tag only if the tag
            // is accepted, and a rejected tag gives both back the stored ones.
            string previousDtmTag = DtmInformationHandler.GetDtmTag();
            // The previous system tag is read from the DTM info Id and is what a rejected tag
            // restores.
            string previousDtmSystemTag = DtmInformationHandler.GetDtmInfo().Id;
            ModificationManager.SetDtmSystemTag(dtmSystemTag);
            UserDialogService.SetDtmTag(dtmTag);

            var setOk = DtmInformationHandler.SetTag(dtmTag);

            if (setOk)
            {
                DtmInformationHandler.SetSystemTag(dtmSystemTag);
            }
            else
            {
                ModificationManager.SetDtmSystemTag(previousDtmSystemTag);
                UserDialogService.SetDtmTag(previousDtmTag);
            }

            return setOk;
        }

        public bool IsActionSupported(string inXmlDocument, out string outXmlDocument)
        {
            return SupportedActionsHandler.IsActionSupported(inXmlDocument,out outXmlDocument);
        }

        /// <summary>
        /// Copies vendor, device type, product code, name, revisions and serial number from the
        /// settings file's device identity, together with a fixed node address.
        /// </summary>
        private EtherNetIPDeviceScanInfo CreateDeviceScanInfo()
        {
            DeviceIdentInfo deviceIdentInfo = SettingFileAccess.SettingsReader.GetDeviceIdentityInfo();

            return new EtherNetIPDeviceScanInfo(
                new EtherNetIPNodeAddress("0.0.0.0"),
                deviceIdentInfo.VendorId,
                deviceIdentInfo.DeviceType,
                deviceIdentInfo.ProductCode,
                deviceIdentInfo.ProductName,
                deviceIdentInfo.MajorRevision,
                deviceIdentInfo.MinorRevision)
            {
                SerialNumber = deviceIdentInfo.SerialNumber
            };
        }
    }
}
