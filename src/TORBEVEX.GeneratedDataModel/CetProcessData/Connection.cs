using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// One CIP connection: its assemblies, the devices it carries and the module's own I/O.
    /// </summary>
    public class Connection
    {
        [XmlAttribute]
        public string connectionId { get; set; }

        [XmlAttribute]
        public string connectionSignature { get; set; }

        [XmlAttribute]
        public string task { get; set; }

        [XmlArray("Assemblies")]
        [XmlArrayItem("Assembly")]
        public List<Assembly> Assemblies { get; set; } = new List<Assembly>();

        [XmlArray("Devices")]
        [XmlArrayItem("Device")]
        public List<Device> Devices { get; set; } = new List<Device>();

        [XmlElement("IOs")]
        public IOs IOs { get; set; } = new IOs();
    }
}
