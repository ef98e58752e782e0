/*
 * Describes a text box as read by XmlSerializer from attributes and optional child elements;
 * missing attributes keep their C# defaults (false, 0) and missing elements stay null.
 */
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A text box.
    /// </summary>
    public class FdtTextControlInfo : FdtParameterControlInfo
    {
        [XmlAttribute("autoSize")]
        public bool AutoSize { get; set; }

        [XmlAttribute("stringLength")]
        public int StringLength { get; set; }

        [XmlElement("OverwriteSize")]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement("OverwriteLabelLines")]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement("Validator")]
        public ValidatorInfo Validator { get; set; }
    }
}
