using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// One action of an incremental exchange; value holds a task name for task actions.
    /// </summary>
    public class Action
    {
        [XmlAttribute]
        public int applyMode { get; set; }

        [XmlIgnore]
        public bool applyModeSpecified { get; set; }

        [XmlAttribute]
        public ActionID id { get; set; }

        [XmlIgnore]
        public bool idSpecified { get; set; }

        [XmlAttribute]
        public ActionType type { get; set; }

        [XmlAttribute]
        public string value { get; set; }

        [XmlIgnore]
        public bool valueSpecified { get; set; }
    }
}
