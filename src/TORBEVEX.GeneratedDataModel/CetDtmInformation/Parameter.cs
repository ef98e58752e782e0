using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// One control parameter: id, value as text and whether the frame locks it.
    /// </summary>
    public class Parameter
    {
        [XmlAttribute]
        public string id { get; set; }

        [XmlAttribute]
        public string value { get; set; }

        [XmlAttribute]
        public bool lockedForChanges { get; set; }

        [XmlIgnore]
        public bool lockedForChangesSpecified { get; set; }
    }
}
