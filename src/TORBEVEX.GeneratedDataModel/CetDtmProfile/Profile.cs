using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmProfile
{
    /// <summary>
    /// A profile: id, name and comment.
    /// </summary>
    public class Profile
    {
        [XmlAttribute]
        public ProfileID id { get; set; }

        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string comment { get; set; }
    }
}
