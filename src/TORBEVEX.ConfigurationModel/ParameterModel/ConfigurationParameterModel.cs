using System.Xml.Linq;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.HeadBus;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel;

namespace TORBEVEX.ConfigurationModel.ParameterModel
{
    /// <summary>
    /// The module's configuration: EtherNet/IP settings, head-bus topology with the slaves' IO, head-bus
    /// configuration and the last modification told to the CET. The parts are created with the model and stay the
    /// same objects; Load refills them. The data set is the model's own XML of the committed state (Save/Load).
    /// </summary>
    public class ConfigurationParameterModel
    {
        private bool _storageRequired = true;
        private string _storedState;

        public EipNetworkSettings EipNetworkSettings { get; } = new EipNetworkSettings();

        public Topology TopologyConfiguration { get; } = new Topology();

        public HeadBusAndSlavesConfiguration HeadBusAndSlavesConfiguration { get; } = new HeadBusAndSlavesConfiguration();

        public ModificationManagement LastModification { get; } = new ModificationManagement();

        /// <summary>
        /// True when the data set must be stored: the committed state differs from the one stored or loaded last,
        /// an incremental CET XML was set with its dirty flag, or the flag was set. False also marks the current
        /// state as stored. A new model needs storing.
        /// </summary>
        public bool StorageOfDataRequired
        {
            get => _storageRequired || LastModification.IsDirty || ToXml(false).ToString() != _storedState;
            set
            {
                _storageRequired = value;
                if (!value)
                {
                    LastModification.IsDirty = false;
                    _storedState = ToXml(false).ToString();
                }
            }
        }

        /// <summary>
        /// Builds the default content the CET handlers and pages do not create (the security groups). The model
        /// reads no setting of the DTM settings file.
        /// </summary>
        public void Initialize(string dtmConfigFilePath)
        {
            EipNetworkSettings.Initialize();
        }

        /// <summary>The data set: every committed parameter and group, the topology with its slaves and their IO, the head bus and the last modification.</summary>
        public string Save()
        {
            return ToXml(true).ToString();
        }

        /// <summary>
        /// Puts a data set written by <see cref="Save"/> into the model, which the DTM has initialized: values into
        /// the parameters there are, groups and parameters the data set has (tasks, addresses) created, those it
        /// lacks removed; the slaves are replaced. The loaded state counts as stored.
        /// </summary>
        public void Load(string xml)
        {
            var root = XElement.Parse(xml);
            EipNetworkSettings.Load(root.Element("EipNetworkSettings"));
            TopologyConfiguration.Load(root.Element("Topology"));
            HeadBusAndSlavesConfiguration.Load(root.Element("HeadBus"));
            LastModification.Load(root.Element("LastModification"));
            StorageOfDataRequired = false;
        }

        private XElement ToXml(bool withIncrementalXml)
        {
            return new XElement(
                "ConfigurationModel",
                EipNetworkSettings.ToXml(),
                TopologyConfiguration.ToXml(),
                HeadBusAndSlavesConfiguration.ToXml(),
                LastModification.ToXml(withIncrementalXml));
        }
    }
}
