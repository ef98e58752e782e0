using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// A slave device of a connection with its I/O (the schema's choice element, here IOs).
    /// </summary>
    public class Device
    {
        [XmlAttribute]
        public string id { get; set; }

        [XmlAttribute]
        public string typeName { get; set; }

        [XmlAttribute]
        public string tag { get; set; }

        [XmlAttribute]
        public string descriptor { get; set; }

        [XmlAttribute]
        public string byteOrder { get; set; }

        [XmlElement("IOs")]
        public IOs Item { get; set; } = new IOs();
    }
}
