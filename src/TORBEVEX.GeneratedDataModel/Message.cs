using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel
{
    /// <summary>
    /// One message of CetControlMessage: text, numeric type and source.
    /// </summary>
    public class Message
    {
        [XmlAttribute]
        public string message { get; set; }

        [XmlAttribute]
        public int type { get; set; }

        [XmlAttribute]
        public string source { get; set; }
    }
}
