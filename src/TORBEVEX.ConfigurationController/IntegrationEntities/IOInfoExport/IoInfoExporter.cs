/*
 * Builds CIP assemblies from the configuration model, writes them into process channels and bus
 * information, creates CIP connections from them and hands the connections to the CET control
 * interface. Each assembly gets a signature. The signature stays the same while the assembly is
 * unchanged from the previous export; otherwise it takes the next value of a counter kept in the
 * PRM generator parameters. The assemblies of each export are stored as XML in the topology
 * configuration, so the next export can compare against them.
 */
using System;
using System.Collections.Generic;
using TORBEVEX.ConfigurationController.Cet;
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport
{
    public class IoInfoExporter
    {
        #region Fields

        /// <summary>
        /// Assembly creator instance
        /// </summary>
        private readonly CipAssemblyCreator _cipAssemblyCreator;

        /// <summary>
        /// CipConnectionCreator instance
        /// </summary>
        private readonly CipConnectionCreator _cipConnectionCreator;

        /// <summary>
        /// Process data updater instance
        /// </summary>
        private readonly ProcessChannelUpdater _processChannelUpdater;

        /// <summary>
        /// embedded cip connection info updater instance
        /// </summary>
        private readonly BusInformationUpdater _busInformationUpdater;

        /// <summary>
        /// configuration controller instance
        /// </summary>
        private readonly ConfigurationController _configurationController;

        /// <summary>
        /// prm data helper instance
        /// </summary>
        private PrmDataHelper _prmDataHelper;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the last assembly signature.
        /// </summary>
        /// <value>The last assembly signature.</value>
        private ushort LastAssemblySignature
        {
            // Reads and writes go through _prmDataHelper, which exists only after ExportIoInfo has
            // created it. The setter reads the whole parameter set, changes the signature and
            // writes the set back.
            get
            {
                return _prmDataHelper.GetPrmGeneratorParameter().AssemblyIoSignature;
            }
            set
            {
                PrmGeneratorExtendParameter prmGeneratorParameter = _prmDataHelper.GetPrmGeneratorParameter();
                prmGeneratorParameter.AssemblyIoSignature = value;
                _prmDataHelper.SetPrmGeneratorParameter(prmGeneratorParameter);
            }
        }

        #endregion

        #region Constructors

        public IoInfoExporter(ConfigurationController configurationController)
        {
            _configurationController = configurationController;

            _cipAssemblyCreator = new CipAssemblyCreator(configurationController.ConfigurationModel);
            _cipConnectionCreator = new CipConnectionCreator(configurationController);
            _processChannelUpdater = new ProcessChannelUpdater();
            _busInformationUpdater = new BusInformationUpdater();
        }

        #endregion

        #region Public methods

        public void Initialize(IChannelAdministration channelAdministration, IEipBusInformation eipBusInformation)
        {
            // Passes on the interfaces that the updaters use later, during ExportIoInfo.
            _processChannelUpdater.Initialize(channelAdministration);
            _busInformationUpdater.Initialize(eipBusInformation);
        }

        public void ExportIoInfo()
        {
            // A new helper is created for each export, so the signature counter is read from the
            // current configuration model.
            _prmDataHelper = new PrmDataHelper(_configurationController.ConfigurationModel);
            List<FxmAssembly> assemblies = _cipAssemblyCreator.CreateAssemblies();
            _processChannelUpdater.UpdateProcessChannels(assemblies);
            List<FxmCipConnection> cipConnections = _cipConnectionCreator.CreateConnections(assemblies);
            _busInformationUpdater.UpdateBusInformation(cipConnections, assemblies);

            // Signatures are generated before UpdateLastCreatedAssemblies overwrites the stored
            // snapshot, because they are compared against that snapshot. They are also set on the
            // objects first, so the new snapshot stores them.
            GenerateAssemblySignature(assemblies);
            UpdateLastCreatedAssemblies(assemblies);
            _configurationController.CetControlInterfaceHandler.SetCipConnections(cipConnections);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Generates signature for the assemblies
        /// </summary>
        /// <param name="assemblies">assemblies</param>
        private void GenerateAssemblySignature(IEnumerable<FxmAssembly> assemblies)
        {
            LastCreatedAssemblies lastAssemblies = null;
            string lastCreatedAssemblies = _configurationController.ConfigurationModel.TopologyConfiguration.LastCreatedAssemblies;

            // With no stored snapshot, every assembly gets a fresh signature.
            if (!string.IsNullOrEmpty(lastCreatedAssemblies))
            {
                lastAssemblies = (LastCreatedAssemblies)FxmXmlSerializer.Deserialize(typeof(LastCreatedAssemblies), lastCreatedAssemblies);
            }

            FxmAssembly prevAssembly;

            foreach (FxmAssembly currentAssembly in assemblies)
            {
                if (lastAssemblies != null)
                {
                    ushort instanceId = currentAssembly.InstanceId;
                    prevAssembly = lastAssemblies.Assemblies.Find(item => item.InstanceId == instanceId);

                    // An assembly matched by InstanceId that compares equal keeps its old
                    // signature; a changed or new one takes the next counter value. Example: with
                    // the counter at 7, three assemblies that are unchanged (old signature 3),
                    // changed and new end with signatures 3, 8 and 9, and the counter ends at 9.
                    if (currentAssembly.Equals(prevAssembly))
                    {
                        currentAssembly.Signature = prevAssembly.Signature;
                    }
                    else
                    {
                        // ++ on the property reads the counter, adds one, writes it back through
                        // the setter and yields the new value. Because the counter is a ushort,
                        // 65535 wraps to 0 in an unchecked context.
                        currentAssembly.Signature = ++LastAssemblySignature;
                    }
                }
                else
                {
                    currentAssembly.Signature = ++LastAssemblySignature;
                }
            }
        }

        /// <summary>
        /// Saves the created assemblies to cet for future comparisons between new created assemblies
        /// </summary>
        /// <param name="assemblies">assemblies</param>
        private void UpdateLastCreatedAssemblies(List<FxmAssembly> assemblies)
        {
            var lastCreatedAssemblies = new LastCreatedAssemblies
            {
                Assemblies = assemblies
            };

            // The whole list, signatures included, replaces the previous snapshot.
            _configurationController.ConfigurationModel.TopologyConfiguration.LastCreatedAssemblies =
                FxmXmlSerializer.Serialize(lastCreatedAssemblies);
        }

        #endregion
    }
}
