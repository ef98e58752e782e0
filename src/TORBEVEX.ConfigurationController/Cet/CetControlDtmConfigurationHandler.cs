/*
 * Builds the configuration sent to CET. CreateConfigurationBinary collects control, SNMP,
 * security, NTP, profile and DTM data into a PrmDataSource, runs the PRM generator, and then
 * overwrites the first four bytes of the result with a CRC32 of the whole buffer. GetConfiguration
 * checks the buffer size and wraps it as base64 in a CetControlConfiguration XML, adding an
 * ApplyMdParams request for incremental modifications. BuildConfiguration warns when EIP is
 * disabled and then calls GetConfiguration. GetPrmChecksum reads back the four header bytes.
 * Nothing is cached, so each public call regenerates the binary from the current model.
 */
namespace TORBEVEX.ConfigurationController.Cet
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;
    using ConfigurationDataTypes;
    using ConfigurationModel.ParameterModel.GeneralSettings.SecuritySettings;
    using GeneratedDataModel.CetControlConfiguration;
    using IntegrationEntities.UiModelHandler;
    using Interop.Interfaces;
    using PrmFileGenerator;
    using UtilityLib;
    using Action = GeneratedDataModel.CetControlConfiguration.Action;
    using Stream = GeneratedDataModel.CetControlConfiguration.Stream;

    /// <summary>
    /// Handles the translation of DTM data into the configuration xml for CET interface.
    /// </summary>
    public class CetControlDtmConfigurationHandler : IncrementalModificationHandlerBase
    {
        /// <summary>
        /// Reference to the data store manager.
        /// </summary>
        private readonly ConfigurationController _configurationController;

        /// <summary>
        /// Helper object providing methods related to PRM edititing.
        /// </summary>
        private readonly PrmDataHelper _prmDataHelper;

        /// <summary>
        /// IDtmNotification object.
        /// </summary>
        private IDtmNotification _dtmNotification;

        /// <summary>
        /// Initializes a new instance of the <see cref="CetControlDtmConfigurationHandler"/> class.
        /// </summary>
        /// <param name="configurationController">The configuration controller.</param>
        /// <param name="dtmNotification">Interface to notify CET with information.</param>
        public CetControlDtmConfigurationHandler(ConfigurationController configurationController, IDtmNotification dtmNotification)
        {
            _configurationController = configurationController;
            // One helper is built from the model at construction and passed to every PrmGenerator
            // that CreateConfigurationBinary creates.
            _prmDataHelper = new PrmDataHelper(configurationController.ConfigurationModel);
            _dtmNotification = dtmNotification;
        }

        /// <summary>
        /// Gets the PRM checksum.
        /// </summary>
        /// <returns>The PRM Checksum.</returns>
        public uint GetPrmChecksum()
        {
            try
            {
                // The whole binary is regenerated just to read its header, which also writes a
                // debug file when that setting is on. The size check in GetConfiguration is not
                // applied here.
                byte[] fileData = CreateConfigurationBinary();
                uint checkSum;
                using (MemoryStream fileMemStream = new MemoryStream(fileData))
                {
                    using (BinaryReader binReader = new BinaryReader(fileMemStream))
                    {
                        // BinaryReader reads little-endian, the same order BinaryWriter uses in
                        // CreateConfigurationBinary, so this returns exactly the CRC stored there.
                        checkSum = binReader.ReadUInt32();
                    }
                } 

                return checkSum;
            }
            catch (Exceptions.FxmException e)
            {
                // Only FxmException is converted into a checksum exception, keeping its message
                // and details. Other exceptions propagate unchanged.
                throw new Exceptions.FxmChecksumException(e.Message, e.Details);
            }
        }

        /// <summary>
        /// Builds the the configuration data as specified in the <paramref name="xmlInParameter"/>.
        /// </summary>
        /// <param name="xmlInParameter">The XML in parameter.</param>
        /// <returns>
        /// Whether the configuration was successfully built.
        /// </returns>
        public bool BuildConfiguration(string xmlInParameter)
        {
            try
            {
                SecurityModel securityModel = _configurationController.ConfigurationModel.EipNetworkSettings.GetSecurityModel();
                SecurityModelHandler securityModelHandler = new SecurityModelHandler(securityModel);

                bool isEipEnabled = Convert.ToBoolean(securityModelHandler.GetParameterProperty("Eip", ViewModelConstants.ParameterProperty.EditValue));
                if (isEipEnabled == false)
                {
                    // The flag suppresses the warning for one build only. After an incremental set
                    // configuration it is reset here instead of signalling, so the next build with
                    // EIP disabled warns again.
                    if (_configurationController.IncrementalSetConfigurationCalled)
                    {
                        _configurationController.IncrementalSetConfigurationCalled = false;
                    }
                    else
                    {
                        _dtmNotification.SignalError(LanguageProxy.LanguageSupport.GetNlsString("EIP_DISABLED_WARNING_MESSAGE"));
                    }                    
                }

                // The returned XML is discarded. The call is made so that generation and the size
                // check run, and an FxmException from them turns into a false result.
                GetConfiguration(xmlInParameter);
            }
            catch (Exceptions.FxmException e)
            {
                // The failure is logged rather than rethrown. Exceptions other than FxmException
                // are not caught and reach the caller.
                Exceptions.FxmException basicException = new Exceptions.FxmException("Build configuration xml failed.", e);
                Exceptions.FxmExceptionHandler.LogException(basicException);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <param name="inParametersXmlDocument">The in parameters XML document.</param>
        /// <returns>
        /// A configuration xml information.
        /// </returns>
        public string GetConfiguration(string inParametersXmlDocument)
        {
            // A fresh binary is generated on every call, so the XML always reflects the model as
            // it is at this moment.
            byte[] outConfigurationBytes = CreateConfigurationBinary();

            // Runs before the base64 encoding, so an oversized binary throws FxmException and no
            // XML is produced.
            CheckConfigurationBinary(outConfigurationBytes);

            string elementId = _configurationController.DtmInformationHandler.GetDtmInfo().Id;            

            // dataSize holds the raw byte count, not the encoded length. For example, a 3000-byte
            // binary gives dataSize 3000 and a 4000-character dataStream.
            CetControlConfiguration configuration = new CetControlConfiguration()
            {
                Dataset = new Dataset()
                {
                    mimeType = "application/base64",
                    dataSize = outConfigurationBytes.Length,
                    systemTag = elementId,
                    Stream = new Stream()
                    {
                        dataStream = Convert.ToBase64String(outConfigurationBytes)
                    }
                }
            };

            // The ActionList is added only for incremental modifications. A full configuration
            // carries the dataset alone, and ActionListSpecified stays unset.
            if (IsIncrementalModification(inParametersXmlDocument))
            {
                configuration.ActionListSpecified = true;
                configuration.ActionList = new ActionList()
                {
                    objectId = elementId,
                    Action = new List<Action>()
                    {
                        new Action()
                        {
                            id = ActionID.ApplyMdParams,
                            type = ActionType.dtmRequest
                        }
                    }
                };
            }

            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // These prefix-to-URI pairs are passed to the serializer so that the root element
            // declares them.
            namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            namespaces.Add("noNamespaceSchemaLocation", "CetControlConfiguration.xsd");

            return FxmXmlSerializer.Serialize(configuration, namespaces);
        }

        /// <summary>
        /// Checks the configuration binary.
        /// </summary>
        /// <param name="outConfigurationBytes">The out configuration bytes.</param>
        private static void CheckConfigurationBinary(byte[] outConfigurationBytes)
        {
            if (outConfigurationBytes != null)
            {
                int count = outConfigurationBytes.Length;
                // Because the comparison is >=, a buffer exactly MaximumImageSize bytes long is
                // already rejected.
                if (count >= PrmGenerator.MaximumImageSize)
                {
                    throw new Exceptions.FxmException("The configuration binary is to big.", "Configuration buffer need to be less than 120k.");
                }
            }
        }

        /// <summary>
        /// Creates the configuration binary.
        /// </summary>
        /// <returns>Returns byte array containing the configuration binary.</returns>
        private byte[] CreateConfigurationBinary()
        {                      
            // The control parameters and, below, CurrentTask both come from the same
            // single-entry-point handler of the CET interface.
            ConfigurationDataTypes.CetControlParameter controlParameters = CetControlParameterConverter.Convert(
                _configurationController.CetControlInterfaceHandler.GetSingleEntryPointHandler().GetGlobalControlParameters());

            SnmpParameters snmpParameters = new SnmpModelHandler(_configurationController.ConfigurationModel.EipNetworkSettings.GetSnmpModel()).GetSnmpParameters();

            AuthedAddressesInfo securityPageParameters = new SecurityModelHandler(_configurationController.ConfigurationModel.EipNetworkSettings.GetSecurityModel()).GetSecurityPageInformation();

            NtpClientConfigurationParameters ntpClientPageParameters = new NtpClientConfigurationModelHandler(
                _configurationController.ConfigurationModel.EipNetworkSettings.GetNtpClientConfigurationModel()).GetNtpClientConfigurationParameters();

            // ActiveProfileId takes the id of the first active profile entry, narrowed to sbyte by
            // the cast. It relies on ActiveProfile having at least one element.
            PrmDataSource prmDataSource = new PrmDataSource()
            {
                ProcessData = _configurationController.ProcessData,
                ControlParameters = controlParameters,
                ExtendParameters = _prmDataHelper.GetPrmGeneratorParameter(),
                CurrentTask = _configurationController.CetControlInterfaceHandler.GetSingleEntryPointHandler().GetCurrentTask(),
                BinaryConfiguration = _configurationController.ConfigurationModel.HeadBusAndSlavesConfiguration.BinaryConfiguration,
                BaudRate = _configurationController.ConfigurationModel.HeadBusAndSlavesConfiguration.BaudRate,
                ActiveProfileId = (sbyte)_configurationController.CetControlInterfaceHandler.GetDtmProfileHandler().GetActiveProfile().ActiveProfile[0].id,
                SnmpSectionParameters = snmpParameters,
                SecurityPageParameters = securityPageParameters,
                NtpPageParameters = ntpClientPageParameters,
                DtmInfo = _configurationController.DtmInformationHandler.GetDtmInfo()
            };
            
            // Generate binary file
            PrmGenerator prmGenerator = new PrmGenerator(prmDataSource, _prmDataHelper);

            byte[] binaryRawData;
            string prmWarningMessage;

            // A false result carries the generator's warning text, which becomes the Details of
            // the thrown FxmException.
            bool successful = prmGenerator.GenerateBinary(out binaryRawData, out prmWarningMessage);

            if (successful == false)
            {                
                throw new Exceptions.FxmException("Creation of configuration binary failed because PRM generator threw an exception.", prmWarningMessage);
            }

            // Calculate checksum
            Crc32Calculator checksumCalculator = new Crc32Calculator();
            // 0x4C11DB7 is the standard CRC-32 generator polynomial.
            checksumCalculator.Initialize(0x4C11DB7);
            // The CRC covers the entire buffer, including the first four bytes as the generator
            // left them, because the header is written only afterwards.
            UInt32 checkSum = checksumCalculator.GetCrc32(binaryRawData);

            // Add header to buffer
            using (MemoryStream writtenFileMemStream = new MemoryStream(binaryRawData))
            {
                // The MemoryStream wraps binaryRawData without copying and cannot grow. Writing
                // the uint at position 0 therefore replaces bytes 0–3 of that same array in
                // little-endian order. Disposing the writer closes the stream but leaves the array
                // intact.
                using (BinaryWriter writer = new BinaryWriter(writtenFileMemStream))
                {
                    writer.Write(checkSum);
                }
            }

            // The debug copy already contains the checksum header, so it matches what is returned
            // and encoded.
            DebugConfigurationFile(binaryRawData);

            return binaryRawData;
        }

        /// <summary>
        /// Writes file for debugging only if the related flag is set in the settings file.
        /// </summary>
        /// <param name="configurationFile">The configuration file that should be written to disc.</param>
        private void DebugConfigurationFile(byte[] configurationFile)
        {
            try
            {
                string debugFileSetting = SettingFileAccess.SettingsReader.GetProperty("DebugSettings", "DebugConfigurationFile");
                // Any value other than "1", including a missing one, disables the debug file.
                if (debugFileSetting  != "1")
                {
                    return;
                }

                string logOutputDirectory = SettingFileAccess.SettingsReader.GetLogOutputFolder();
                // The HH format is a 24-hour clock, so only builds in the same second share a name.
                string fileName = "Configuration_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bin";
                // The name has one-second resolution.
                string debugFilePath = Path.Combine(logOutputDirectory, fileName);

                // WriteAllBytes overwrites any existing file, so a second build within the same
                // second replaces the earlier debug file.
                File.WriteAllBytes(debugFilePath, configurationFile);
            }
            catch (Exception e)
            {
                // Every exception here is logged and swallowed, so a failed debug write never
                // stops the configuration from being returned.
                Exceptions.FxmException exception = new Exceptions.FxmException("Failed to write configuration debug file to disc", e);
                Exceptions.FxmExceptionHandler.LogException(exception);
            }
        }
    }
}
