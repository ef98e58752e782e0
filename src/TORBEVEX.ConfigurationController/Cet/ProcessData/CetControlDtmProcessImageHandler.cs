/*
 * Produces the process image XML requested on the CET side, either as incremental modification
 * data from the modification manager or as a full serialization of ProcessDataProvider output with
 * fixed namespace prefixes. GetProcessData marks that it has been called, exports I/O info when no
 * CIP connections exist yet, and then chooses the mode through the base class check
 * IsIncrementalModification. GetIncrementalProcessImage builds a full image and attaches the
 * supplied action lists before serializing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.UtilityLib;
using TORBEVEX.GeneratedDataModel.CetProcessData;

namespace TORBEVEX.ConfigurationController.Cet.ProcessData
{
    public class CetControlDtmProcessImageHandler : IncrementalModificationHandlerBase
    {
        private readonly ConfigurationController _configurationController;
        private readonly XmlSerializerNamespaces _namespaces;

        public bool IsGetProcessDataCalled { get; private set; }
        
        public IncrementalProcessImageHandler IncrementalProcessImageHandler { get; private set; }
        
        public CetControlDtmProcessImageHandler(ConfigurationController configurationController)
        {
            _configurationController = configurationController;
            _namespaces = new XmlSerializerNamespaces();
            // These two prefixes are written into every document serialized by this handler, full
            // or with action lists.
            _namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            _namespaces.Add("noNamespaceSchemaLocation", "ControlEIPProcessImageSchema.xsd");
            IncrementalProcessImageHandler = new IncrementalProcessImageHandler(configurationController);
            IsGetProcessDataCalled = false;
        }
        
        public string GetProcessData(string xmlInParameter)
        {
            if (!IsGetProcessDataCalled)
            {
                // Set on the first call and never cleared by this class, so it only tells whether
                // GetProcessData has run at least once.
                IsGetProcessDataCalled = true;
            }
                
            // Export Io Info always here because if project is closed and reopened, group selection will initialize default CIP connections.
            // Services should process this CIP connections if process image is not called.
            if (_configurationController.ProcessData.CipConnections.Count == 0)
            {
                _configurationController.IoInfoExporter.ExportIoInfo();
            }

            string xmlOutputParameter;
            
            if(IsIncrementalModification(xmlInParameter))
            {
                // The incremental XML is fetched before the action lists are removed from the
                // process image, so the returned string is produced before that removal.
                xmlOutputParameter = _configurationController.ModificationManager.GetIncrementalModificationData(IncrementalModificationSource.CetExecModel);
                _configurationController.ModificationManager.RemoveActionListsFromProcessImage(false);
                return xmlOutputParameter;
            }
            
            // A new provider is built on every call, so the image always reflects the controller's
            // current state.
            var processDataProvider =  new ProcessDataProvider(_configurationController);
            return FxmXmlSerializer.Serialize(processDataProvider.GetProcessData(), _namespaces);
        }
        
        public string GetIncrementalProcessImage(List<ActionList> actionLists)
        {
            var processDataProvider = new ProcessDataProvider(_configurationController);
            var processData = processDataProvider.GetProcessData();
            // Replaces whatever ActionList the freshly built data had with the caller's lists.
            processData.ActionList = actionLists;
            return FxmXmlSerializer.Serialize(processData, _namespaces);
        }
    }
}
