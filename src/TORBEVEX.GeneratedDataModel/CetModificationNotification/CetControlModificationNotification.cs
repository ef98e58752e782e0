using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetModificationNotification
{
    /// <summary>
    /// The DTM's notice of a modification to the engineering frame (CetControlModificationNotification.xsd).
    /// </summary>
    [XmlRoot("CetControlModificationNotification")]
    public class CetControlModificationNotification
    {
        [XmlElement("ModificationType")]
        public ModificationType ModificationType { get; set; }
    }
}
