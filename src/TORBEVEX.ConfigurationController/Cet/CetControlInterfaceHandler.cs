/*
 * Wraps the tool's configuration handlers behind one entry point: the constructor builds five
 * sub-handlers from a single ConfigurationController, and the getters hand out those same
 * instances. Incoming XML strings are either deserialized here into typed objects or passed
 * unchanged to a sub-handler, and outgoing typed results are serialized with a schema-location
 * namespace mapping. The XML calls turn exceptions into a logged false, while the Initialize
 * methods, SetCipConnections and GetLastModification let exceptions reach the caller.
 * DtmLoadedFromProject and a private flag together decide how connections are applied, so
 * DtmLoadedFromProject must be set before the first SetCipConnections call for the full load to
 * happen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using TORBEVEX.ConfigurationController.Cet.ProcessData;
using TORBEVEX.ConfigurationController.IntegrationEntities.Modification;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Exceptions;
using TORBEVEX.GeneratedDataModel.CetDtmProfile;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using static TORBEVEX.ConfigurationController.SettingFileAccess;

namespace TORBEVEX.ConfigurationController.Cet
{
    /// <summary>
    /// Facade for the controller engineering tool. Public calls that exchange XML catch every
    /// exception, log it and report failure by returning false with an empty output string.
    /// </summary>
    public class CetControlInterfaceHandler
    {
        /// <summary>
        /// Decides whether the first SetCipConnections call loads the connections in full or
        /// applies them step by step.
        /// </summary>
        public bool DtmLoadedFromProject { set; get; }

        /// <summary>
        /// Every sub-handler is built from the same controller instance, so they all work on one
        /// shared configuration; the profile handler receives only the controller's
        /// ConfigurationModel.
        /// </summary>
        public CetControlInterfaceHandler( ConfigurationController configurationController, IUiUpdateService uiUpdateService,
                                           IUserDialogService userDialogService, ModificationManager modificationManager, IDtmNotification dtmNotification )
        {
            _dtmProfileHandler = new CetControlDtmProfileHandler( configurationController.ConfigurationModel );

            _dtmConfigurationHandler = new CetControlDtmConfigurationHandler( configurationController, dtmNotification );

            _singleEntryPointHandler = new SingleEntryPointHandler( configurationController, uiUpdateService, dtmNotification );

            _dtmProcessImageHandler = new CetControlDtmProcessImageHandler( configurationController );

            _parameterRuleHandler = new CetParameterRuleHandler( configurationController, uiUpdateService, dtmNotification );

            _modificationManager = modificationManager;
            // The controller is kept for the full connection load in SetCipConnections, which
            // writes to its ProcessData directly instead of going through the process image
            // handler.
            _configurationController = configurationController;
        }

        /// <summary>
        /// This and the other getters return the instances created in the constructor, so callers
        /// share state with this facade rather than getting copies.
        /// </summary>
        public SingleEntryPointHandler GetSingleEntryPointHandler()
        {
            return _singleEntryPointHandler;
        }

        public CetControlDtmConfigurationHandler GetConfigurationHandler()
        {
            return _dtmConfigurationHandler;
        }

        public CetControlDtmProcessImageHandler GetProcessImageHandler()
        {
            return _dtmProcessImageHandler;
        }

        public CetControlDtmProfileHandler GetDtmProfileHandler()
        {
            return _dtmProfileHandler;
        }

        public CetParameterRuleHandler GetCetParameterRuleHandler()
        {
            return _parameterRuleHandler;
        }

        public void InitializeSupportedProfile()
        {
            _dtmProfileHandler.InitializeSupportedProfiles();
        }

        /// <summary>
        /// Returns false when the text cannot be deserialized or the profile is rejected; the error
        /// is logged and nothing is thrown.
        /// </summary>
        public bool SetActiveProfile( string activeProfile )
        {
            try
            {
                // Malformed or mismatched XML throws here, before the profile handler is reached,
                // so a failed call leaves the active profile unchanged.
                var xmlActiveProfile = (CetControlActiveProfile)FxmXmlSerializer.Deserialize( typeof( CetControlActiveProfile ), activeProfile );
                _dtmProfileHandler.SetActiveProfile( xmlActiveProfile );
                return true;
            }
            catch ( FxmException  fxmException )
            {
                // An FxmException is logged as it is, keeping its own message; only other
                // exception types are wrapped with a generic message below.
                FxmExceptionHandler.LogException( fxmException );
                return false;
            }
            catch ( Exception exception )
            {
                var fxmException = new FxmException( "Failed to set active profile", exception );
                FxmExceptionHandler.LogException( fxmException );
                return false;
            }
        }

        public bool GetActiveProfile( out string outActiveProfile )
        {
            try
            {
                var activeProfileNamespaces = new XmlSerializerNamespaces();

                // Adds the xsi prefix and a noNamespaceSchemaLocation prefix mapping that names
                // the schema file.
                activeProfileNamespaces.Add( "xsi", "http://www.w3.org/2001/XMLSchema-instance" );
                activeProfileNamespaces.Add( "noNamespaceSchemaLocation", "CetControlActiveProfile.xsd" );

                // Any exception, whether from the profile handler or from serialization, is
                // handled by the catch below.
                outActiveProfile = FxmXmlSerializer.Serialize( _dtmProfileHandler.GetActiveProfile(), activeProfileNamespaces );
                return true;
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to get active profile xml", ex );
                FxmExceptionHandler.LogException( fxmException );
                // An out parameter must be assigned on every return path, so the failure path sets
                // an empty string.
                outActiveProfile = String.Empty;
                return false;
            }
        }

        public bool GetProfileDescription( out string outProfileDescription )
        {
            try
            {
                var xmlSerializerNamespaces = new XmlSerializerNamespaces();
                xmlSerializerNamespaces.Add( "xsi", "http://www.w3.org/2001/XMLSchema-instance" );
                // This uses the same mapping as GetActiveProfile; only the schema file name
                // differs.
                xmlSerializerNamespaces.Add( "noNamespaceSchemaLocation", "CetControlProfileDescription.xsd" );

                outProfileDescription = FxmXmlSerializer.Serialize( _dtmProfileHandler.GetProfileDescription(), xmlSerializerNamespaces );
                return true;
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to get profile description xml", ex );
                FxmExceptionHandler.LogException( fxmException );

                outProfileDescription = String.Empty;
                return false;
            }
        }

        public bool GetProcessData( string xmlInParameter, out string processData )
        {
            try
            {
                // The request XML is passed to the process image handler unchanged, and its result
                // is the finished XML string.
                processData = _dtmProcessImageHandler.GetProcessData( xmlInParameter );
                // The debug dump runs after the data is built, and its own failures are caught
                // inside it, so a dump error never fails this call.
                DebugProcessDataXmlFile( processData );
                return true;
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to get process data", ex );
                FxmExceptionHandler.LogException( fxmException );

                processData = String.Empty;

                return false;
            }
        }

        /// <summary>
        /// Writes the XML only when the DebugProcessDataXmlFile setting is exactly "1". The file
        /// name is the time to the second (24-hour clock), so a second call within the same second
        /// overwrites the file.
        /// </summary>
        private void DebugProcessDataXmlFile( string configurationFile )
        {
            try
            {
                // The setting is read on each call; any value other than exactly "1" skips the
                // dump.
                var debugOutput = SettingsReader.GetProperty( "DebugSettings", "DebugProcessDataXmlFile" );

                if ( debugOutput == "1" )
                {
                    var logOutputFolder = SettingsReader.GetLogOutputFolder();

                    // For example, a call at 14:05:09 produces a name ending in "140509.xml"
                    // inside the log output folder.
                    var debugFilePath = Path.Combine( logOutputFolder, "ProcessData_" + DateTime.Now.ToString( "yyyyMMddHHmmss" ) + ".xml" );

                    // A UTF8Encoding created with the default constructor emits no byte order
                    // mark, so the file starts directly with the XML text; any existing file at
                    // the path is overwritten.
                    File.WriteAllText( debugFilePath, configurationFile, new UTF8Encoding() );
                }
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to write process data xml debug file to disk", ex );
                FxmExceptionHandler.LogException( fxmException );
            }
        }

        /// <summary>
        /// Only the first call after a project load replaces the process data connections in full;
        /// every later call, and every call when the DTM was not loaded from a project, goes
        /// through the incremental handler.
        /// </summary>
        public void SetCipConnections( List<FxmCipConnection> cipConnections )
        {
            // With DtmLoadedFromProject true, the first call finds the flag false, does the full
            // load and sets the flag, and the second call goes incremental. With
            // DtmLoadedFromProject false, the flag stays false, so a later switch to true makes
            // the next call a full load.
            if (DtmLoadedFromProject && !_isCipConnectionSetInLoadedMode)
            {
                // The flag is set before the load, so if SetConnections throws, later calls still
                // go incremental and the full load is not retried.
                _isCipConnectionSetInLoadedMode = true;
                _configurationController.ProcessData.SetConnections(cipConnections);
            }
            else
                _dtmProcessImageHandler.IncrementalProcessImageHandler.SetConnections( cipConnections );
        }

        /// <summary>
        /// Returns the handler's own result, or false if it throws.
        /// </summary>
        public bool BuildConfiguration( string xmlInParameter )
        {
            try
            {
                // A false returned by the handler is passed through unchanged, so false can mean
                // either rejection or an exception; only the exception case is logged here.
                return _dtmConfigurationHandler.BuildConfiguration( xmlInParameter );
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to build configuration xml", ex );
                FxmExceptionHandler.LogException( fxmException );

                return false;
            }
        }

        public bool GetConfiguration( string xmlInParameter, out string configurationXml )
        {
            try
            {
                // The out string is whatever the configuration handler builds from the request
                // XML.
                configurationXml = _dtmConfigurationHandler.GetConfiguration( xmlInParameter );
                return true;
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to get configuration xml", ex );
                FxmExceptionHandler.LogException( fxmException );

                configurationXml = string.Empty;
                return false;
            }
        }

        public bool SetControlParameters( string xmlControlParameter )
        {
            try
            {
                // True here means only that the handler did not throw.
                _singleEntryPointHandler.SetControlParameters( xmlControlParameter );
                return true;
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to set CET control parameters", ex );
                FxmExceptionHandler.LogException( fxmException );

                return false;
            }
        }

        public bool GetControlParameters( string xmlInParameter, out string xmlOutParameters )
        {
            try
            {
                // The request XML is forwarded and the handler's reply becomes the out string.
                xmlOutParameters = _singleEntryPointHandler.GetControlParameters( xmlInParameter );
                return true;
            }
            catch ( Exception ex )
            {
                var fxmException = new FxmException( "Failed to get CET control parameters", ex );
                FxmExceptionHandler.LogException( fxmException );

                xmlOutParameters = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// The parameter rule handler was given the UI update service and the DTM notification in
        /// the constructor.
        /// </summary>
        public void InitializeParameterRules()
        {
            _parameterRuleHandler.InitializeParameterRules();
        }

        public void InitializeSingleEntryPointParameters()
        {
            _singleEntryPointHandler.InitializeParameters();
        }

        /// <summary>
        /// The modification manager is the instance passed to the constructor, so this reflects
        /// changes recorded by any other holder of it.
        /// </summary>
        public string GetLastModification()
        {
            return _modificationManager.GetLastModification();
        }

        /// <summary>
        /// All five handlers are readonly, created once in the constructor and never replaced.
        /// </summary>
        private readonly CetControlDtmProfileHandler _dtmProfileHandler;
        private readonly CetControlDtmConfigurationHandler _dtmConfigurationHandler;
        private readonly SingleEntryPointHandler _singleEntryPointHandler;
        private readonly CetControlDtmProcessImageHandler _dtmProcessImageHandler;
        private readonly CetParameterRuleHandler _parameterRuleHandler;

        private readonly ModificationManager _modificationManager;
        /// <summary>
        /// Starts false and is only ever set to true, never reset, so one instance does at most one
        /// full connection load.
        /// </summary>
        private bool _isCipConnectionSetInLoadedMode;
        private readonly ConfigurationController _configurationController;
    }
}
