using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// One change of the process image.
    /// </summary>
    public class Action
    {
        [XmlAttribute]
        public ActionType type { get; set; }

        [XmlAttribute]
        public ActionModificationId modificationId { get; set; }

        [XmlIgnore]
        public bool modificationIdSpecified { get; set; }
    }
}
