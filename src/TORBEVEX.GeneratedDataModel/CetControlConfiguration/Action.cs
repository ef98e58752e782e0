using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetControlConfiguration
{
    /// <summary>
    /// One action of a configuration's action list.
    /// </summary>
    public class Action
    {
        [XmlAttribute]
        public ActionID id { get; set; }

        [XmlAttribute]
        public ActionType type { get; set; }
    }
}
