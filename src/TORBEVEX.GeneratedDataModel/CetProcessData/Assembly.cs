using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// An assembly of a connection: direction, FDT channel and signature.
    /// </summary>
    public class Assembly
    {
        [XmlAttribute]
        public AssemblyChannelType channelType { get; set; }

        [XmlAttribute]
        public string channelReference { get; set; }

        [XmlAttribute]
        public string assemblySignature { get; set; }
    }
}
