using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// Base of every control of a layout page; Tag matches the control with its view data.
    /// </summary>
    public abstract class FdtControlInfo
    {
        [XmlAttribute("tag")]
        public string Tag { get; set; }

        [XmlAttribute("enabled")]
        public bool Enabled { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlElement("Location")]
        public LocationInfo Location { get; set; }
    }
}
