/*
 * Imports a master/slave configuration from an XML string into the configuration parameter model.
 * ImportConfigurationXml refuses the import if the UI has already modified the configuration.
 * Otherwise it deserializes the Master element and takes one of two paths. When the master carries
 * action lists, the slaves they name are validated and removed. Otherwise the whole master is
 * validated, its bus and DTM information is copied, and the modification is applied. In both paths
 * IO information is exported and a save is requested from the persistence manager before
 * ApplyModification runs, and ImporterModification does the validating and applying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using TORBEVEX.ConfigurationController.Cet;
using TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes;
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport;
using TORBEVEX.ConfigurationController.IntegrationEntities.Modification;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI;
using TORBEVEX.ConfigurationController.Utilities;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.Exceptions;
using TORBEVEX.GeneratedDataModel.CetDtmInformation;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport
{
    public class CanConfigurationImporter
    {
        /// <summary>
        /// Namespace manager for XPath queries; SetupXmlNameSpaceManager fills it once, from the
        /// constructor.
        /// </summary>
        private readonly XmlNamespaceManager _xmlNameSpaceManager = new XmlNamespaceManager(new NameTable());
        private readonly ConfigurationModel.ParameterModel.ConfigurationParameterModel _configurationParameterModel;
        private readonly IoInfoExporter _ioInfoExporter;
        private readonly IDtmNotification _dtmNotification;
        private readonly ConfigurationController _configurationController;
        private readonly ImporterModification _importerModification;
        private readonly UiConnectorProxy _uiConnectorProxy;

        public CanConfigurationImporter(ConfigurationController configurationController, IoInfoExporter ioInfoExporter, IDtmNotification dtmNotification, IUiUpdateService uiUpdateService, ICetControlIoNamingHandler cetIoNamingHandler, ModificationManager modificationManager, ActionState actionState, UiConnectorProxy uiConnectorProxy)
        {
            _configurationController = configurationController;
            _configurationParameterModel = configurationController.ConfigurationModel;
            _ioInfoExporter = ioInfoExporter;
            _dtmNotification = dtmNotification;
            _uiConnectorProxy = uiConnectorProxy;
            // ImporterModification gets the same parameter model that SetProcessDataInfo writes
            // the baud rate to, so both act on one configuration.
            _importerModification = new ImporterModification(_configurationParameterModel, uiUpdateService, cetIoNamingHandler, modificationManager, actionState);
            SetupXmlNameSpaceManager();
        }

        /// <summary>
        /// Returns false on an earlier UI modification, a missing Master element or failed
        /// validation. Returns true otherwise, even when an empty validation message means nothing
        /// was applied. Malformed XML is not caught here, so the parse exception from
        /// DeserializeConfiguration reaches the caller.
        /// </summary>
        public bool ImportConfigurationXml(string configurationXml)
        {
            // Check, if there has already been a modification (from UI)
            if (_uiConnectorProxy.IsModified)
            {
                return false;
            }

            var deserializedMaster = DeserializeConfiguration(configurationXml);
            if (deserializedMaster == null)
            {
                return false;
            }

            string validationMessage;
            ModificationTypeEnum modificationType;
            bool validationResult;
            if (deserializedMaster.ActionLists.Count > 0)
            {
                // Each action list is keyed by its objectId, and these ids are the slaves that are
                // validated and removed: action lists with ids "A" and "B" give the list ["A",
                // "B"].
                List<string> slaveIdList = deserializedMaster.ActionLists.Select(actionList => actionList.objectId).ToList();
                validationResult = _importerModification.ValidateModification(slaveIdList, out modificationType, out validationMessage);
                if (!validationResult)
                {
                    return false;
                }
                // IncrementalSetConfigurationCalled needs to be set and IOInformation needs to be exported before applying the modification, because the latter triggers a Startup-OI
                // In this case, IOInformation needs to be ready and saved when the StartupOI is executed
                _importerModification.RemoveSlaves(slaveIdList);
                _ioInfoExporter.ExportIoInfo();
                _dtmNotification.SignalSaveRequestToPersistenceManager(true);
                _configurationController.IncrementalSetConfigurationCalled = true;
                // The modification type and message produced by ValidateModification are passed on
                // unchanged.
                _importerModification.ApplyModification(slaveIdList, modificationType, validationMessage);
            }
            else
            {
                // Runs before validation, so ValidateModification sees the master after container
                // signals have been set up for its bool signals.
                deserializedMaster.SetupContainerSignalForBoolSignal();
                validationResult = _importerModification.ValidateModification(deserializedMaster, out modificationType, out validationMessage);
                if (!validationResult)
                {
                    return false;
                }

                // An empty validation message skips every step below, yet the method still returns
                // true.
                if (!validationMessage.Equals(string.Empty))
                {
                    // As in the action-list path, the export and the save request come before
                    // ApplyModification; the bus and DTM data and the CET change notice come
                    // before both.
                    SetProcessDataInfo(deserializedMaster);
                    _configurationController.ModificationManager.InternalNotifyCetDataChanged(IncrementalModificationSource.FxmBxl);
                    _ioInfoExporter.ExportIoInfo();
                    _dtmNotification.SignalSaveRequestToPersistenceManager(true);
                    _importerModification.ApplyModification(modificationType, validationMessage);
                }
                
            }
            return true;
        }
        
        private void SetupXmlNameSpaceManager()
        {
            _xmlNameSpaceManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        }

        /// <summary>
        /// Returns null when there is no Master element directly under a MasterSlaveConfiguration
        /// root, or when the deserializer result is not a Master. XDocument.Parse throws
        /// XmlException on malformed XML.
        /// </summary>
        private Master DeserializeConfiguration(string configurationXml)
        {
            var file = XDocument.Parse(configurationXml);
            if (file == null)
            {
                return null;
            }

            var masterElement = file.XPathSelectElement("/MasterSlaveConfiguration/Master",
                _xmlNameSpaceManager);
            if (masterElement == null)
            {
                return null;
            }

            // The element is turned back into text so that FxmXmlSerializer deserializes only the
            // Master subtree.
            return FxmXmlSerializer.Deserialize(typeof(Master), masterElement.ToString()) as Master;
        }

        /// <summary>
        /// The baud rate is copied only when both the bus configuration and its BaudRate string
        /// exist. System tag, protocol and descriptor are always set from the master.
        /// </summary>
        private void SetProcessDataInfo(Master importedMaster)
        {
            if (importedMaster.CxmBusConfiguration != null && importedMaster.CxmBusConfiguration.BaudRate != null)
            {
                // The length of "BaudRate_" is cut off without checking that the prefix matches,
                // and the rest is parsed: "BaudRate_500" gives 500. Convert.ToUInt16 throws on a
                // non-numeric rest or a value above 65535, and Substring throws on a string
                // shorter than the prefix.
                ushort baudRate = Convert.ToUInt16(importedMaster.CxmBusConfiguration.BaudRate.Substring("BaudRate_".Length));
                PrmDataHelper prmDataHelper = new PrmDataHelper(_configurationParameterModel);
                _configurationParameterModel.HeadBusAndSlavesConfiguration.BaudRate = baudRate;
            }
            var dtmInformationHandler = _configurationController.DtmInformationHandler;
            dtmInformationHandler.SetSystemTag(importedMaster.Id);
            dtmInformationHandler.SetProtocol(importedMaster.Protocol);
            dtmInformationHandler.SetDescriptor(importedMaster.Descriptor);
        }
    }
}
