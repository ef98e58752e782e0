using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel
{
    /// <summary>
    /// The message list of CetControlMessage.
    /// </summary>
    public class CetControlMessageList
    {
        [XmlElement("Message")]
        public Message Message { get; set; }
    }
}
