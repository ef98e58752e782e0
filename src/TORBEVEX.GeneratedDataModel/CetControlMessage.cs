using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel
{
    /// <summary>
    /// The DTM's answer message to the engineering frame (CetControlMessage.xsd).
    /// </summary>
    [XmlRoot("CetControlMessage")]
    public class CetControlMessage
    {
        [XmlAttribute]
        public string version { get; set; }

        [XmlElement("MessageList")]
        public CetControlMessageList MessageList { get; set; } = new CetControlMessageList();
    }
}
