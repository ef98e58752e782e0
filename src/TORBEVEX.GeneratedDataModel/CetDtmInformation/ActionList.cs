using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// Actions on the object objectId (the DTM, or a device of a CAN import).
    /// </summary>
    public class ActionList
    {
        [XmlAttribute]
        public string objectId { get; set; }

        [XmlElement("Action")]
        public List<Action> Action { get; set; } = new List<Action>();
    }
}
