/*
 * Holds one device read from the CAN configuration XML. Seven identifying strings come from
 * attributes, and topology and I/O data come from the nested DeviceTopologicalInformation and IOs
 * child elements.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes
{
    public class Device
    {
        [XmlAttribute("tag", DataType = "string")]
        public string Tag;

        [XmlAttribute("id", DataType = "string")]
        public string Id;

        [XmlAttribute("descriptor", DataType = "string")]
        public string Descriptor;

        [XmlAttribute("vendorName", DataType = "string")]
        public string VendorName;

        [XmlAttribute("productName", DataType = "string")]
        public string ProductName;

        [XmlAttribute("partNumber", DataType = "string")]
        public string PartNumber;

        [XmlAttribute("revisionNumber", DataType = "string")]
        public string RevisionNumber;

        /// <summary>
        /// XmlSerializer assigns only what it finds, so element-mapped fields stay null when their
        /// child element is missing.
        /// </summary>
        [XmlElement("DeviceTopologicalInformation")]
        public DeviceTopologicalInformation TopologicalInfo;

        [XmlElement("IOs")]
        public Ios Ios;
    }
}
