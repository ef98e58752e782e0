using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes
{
    /// <summary>
    /// Topological information for the master device
    /// </summary>
    public class MasterTopologicalInformation
    {
        /// <summary>
        /// Name of the bus
        /// </summary>
        [XmlAttribute("busName", DataType = "string")]
        public string BusName;

        /// <summary>
        /// Number of the bus where the device belongs
        /// </summary>
        [XmlAttribute("busNumber", DataType = "unsignedByte")]
        public byte BusNumber;

        /// <summary>
        /// Drop number where the device belongs
        /// </summary>
        [XmlAttribute("dropNumber", DataType = "unsignedByte")]
        public byte DropNumber;

        /// <summary>
        /// Rack number
        /// </summary>
        [XmlAttribute("rackNumber", DataType = "unsignedByte")]
        public byte RackNumber;

        /// <summary>
        /// Slot number
        /// </summary>
        [XmlAttribute("slotNumber", DataType = "unsignedByte")]
        public byte SlotNumber;
    }
}
