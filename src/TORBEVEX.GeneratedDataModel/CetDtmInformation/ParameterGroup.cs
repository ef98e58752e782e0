using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// A group of control parameters; value holds the task name of a task group.
    /// </summary>
    public class ParameterGroup
    {
        [XmlAttribute]
        public ParameterGroupID id { get; set; }

        [XmlAttribute]
        public string value { get; set; }

        [XmlIgnore]
        public bool valueSpecified { get; set; }

        [XmlAttribute]
        public bool lockedForChanges { get; set; }

        [XmlIgnore]
        public bool lockedForChangesSpecified { get; set; }

        [XmlElement("Parameter")]
        public List<Parameter> Parameter { get; set; } = new List<Parameter>();
    }
}
