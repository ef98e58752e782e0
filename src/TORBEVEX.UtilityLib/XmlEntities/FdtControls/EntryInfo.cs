using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A navigation node: its label, the view it opens and its child nodes.
    /// </summary>
    public class EntryInfo
    {
        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("assignedApplicationViewId")]
        public string AssignedApplicationViewId { get; set; }

        [XmlElement("Entry")]
        public List<EntryInfo> Entries { get; set; }
    }
}
