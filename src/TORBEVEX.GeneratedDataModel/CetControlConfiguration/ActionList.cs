using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetControlConfiguration
{
    /// <summary>
    /// Actions the frame is asked to run on the object objectId.
    /// </summary>
    public class ActionList
    {
        [XmlAttribute]
        public string objectId { get; set; }

        [XmlElement("Action")]
        public List<Action> Action { get; set; } = new List<Action>();
    }
}
