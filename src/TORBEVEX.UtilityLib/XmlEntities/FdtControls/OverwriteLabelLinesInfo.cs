using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The number of lines a control's label takes.
    /// </summary>
    public class OverwriteLabelLinesInfo
    {
        [XmlAttribute("labelLines")]
        public int LabelLines { get; set; }
    }
}
