/*
 * Holds a read-only text's layout overrides as read by XmlSerializer; each override element is
 * optional and stays null when absent from the XML.
 */
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A read-only text.
    /// </summary>
    public class FdtStaticTextControlInfo : FdtControlInfo
    {
        [XmlElement("OverwriteSize")]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement("OverwriteLabelLines")]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }
}
