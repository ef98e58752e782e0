using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetControlConfiguration
{
    /// <summary>
    /// The module's binary configuration for the engineering frame (CetControlConfiguration.xsd), with an action list for incremental builds.
    /// </summary>
    [XmlRoot("CetControlConfiguration")]
    public class CetControlConfiguration
    {
        [XmlElement("Dataset")]
        public Dataset Dataset { get; set; }

        [XmlElement("ActionList")]
        public ActionList ActionList { get; set; }

        [XmlIgnore]
        public bool ActionListSpecified { get; set; }
    }
}
