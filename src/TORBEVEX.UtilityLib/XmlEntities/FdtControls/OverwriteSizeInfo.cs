using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// Sizes that replace a control's defaults (0 keeps the default).
    /// </summary>
    public class OverwriteSizeInfo
    {
        [XmlAttribute("controlHeight")]
        public int ControlHeight { get; set; }

        [XmlAttribute("controlWidth")]
        public int ControlWidth { get; set; }

        [XmlAttribute("labelWidth")]
        public int LabelWidth { get; set; }

        [XmlAttribute("unitWidth")]
        public int UnitWidth { get; set; }
    }
}
