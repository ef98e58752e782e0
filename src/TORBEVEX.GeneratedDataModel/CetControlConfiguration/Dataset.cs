using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetControlConfiguration
{
    /// <summary>
    /// The configuration image: MIME type, size in bytes, the DTM system tag and the data.
    /// </summary>
    public class Dataset
    {
        [XmlAttribute]
        public string mimeType { get; set; }

        [XmlAttribute]
        public int dataSize { get; set; }

        [XmlAttribute]
        public string systemTag { get; set; }

        [XmlElement("Stream")]
        public Stream Stream { get; set; }
    }
}
