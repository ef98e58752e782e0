using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// Changes of the process image for the object objectId (the DTM or a device).
    /// </summary>
    public class ActionList
    {
        [XmlAttribute]
        public string objectId { get; set; }

        [XmlElement("Action")]
        public List<Action> Action { get; set; } = new List<Action>();
    }
}
