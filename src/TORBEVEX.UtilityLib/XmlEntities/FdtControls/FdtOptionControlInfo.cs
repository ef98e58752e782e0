/*
 * Describes an option-button group as read by XmlSerializer; both child elements are optional and
 * stay null when the layout XML lacks them.
 */
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A group of option buttons.
    /// </summary>
    public class FdtOptionControlInfo : FdtParameterControlInfo
    {
        [XmlElement("OverwriteLabelLines")]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement("ChoiceCollection")]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }
    }
}
