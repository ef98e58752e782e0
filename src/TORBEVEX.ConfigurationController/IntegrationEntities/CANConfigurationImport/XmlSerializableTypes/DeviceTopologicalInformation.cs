/*
 * XML attribute mapping for a device's bus, drop, rack and slot numbers.
 */
using System.Xml.Serialization;
namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes
{
    public class DeviceTopologicalInformation
    {
        /// <summary>
        /// Each attribute is typed unsignedByte, so values outside 0 to 255 do not fit the byte
        /// fields.
        /// </summary>
        [XmlAttribute("busNumber", DataType = "unsignedByte")]
        public byte BusNumber;

        [XmlAttribute("dropNumber", DataType = "unsignedByte")]
        public byte DropNumber;

        [XmlAttribute("rackNumber", DataType = "unsignedByte")]
        public byte RackNumber;

        [XmlAttribute("slotNumber", DataType = "unsignedByte")]
        public byte SlotNumber;
    }
}
