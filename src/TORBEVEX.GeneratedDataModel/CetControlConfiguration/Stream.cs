using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetControlConfiguration
{
    /// <summary>
    /// The configuration image as base64 text.
    /// </summary>
    public class Stream
    {
        [XmlAttribute]
        public string dataStream { get; set; }
    }
}
