using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// Where a control sits: x/y for absolute layout, column and new-row flag for relative layout.
    /// </summary>
    public class LocationInfo
    {
        [XmlAttribute("column")]
        public int Column { get; set; }

        [XmlAttribute("locationX")]
        public int LocationX { get; set; }

        [XmlAttribute("locationY")]
        public int LocationY { get; set; }

        [XmlAttribute("newRow")]
        public bool NewRow { get; set; }
    }
}
