using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// The process image for the engineering frame (ControlEIPProcessImageSchema.xsd): topology and, for incremental builds, action lists.
    /// </summary>
    [XmlRoot("ProcessData")]
    public class ProcessData
    {
        [XmlAttribute]
        public decimal schemaVersion { get; set; }

        [XmlElement("TopologyInformation")]
        public TopologyInformation TopologyInformation { get; set; }

        [XmlElement("ActionList")]
        public List<ActionList> ActionList { get; set; } = new List<ActionList>();
    }
}
