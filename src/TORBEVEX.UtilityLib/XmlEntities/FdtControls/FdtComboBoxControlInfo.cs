/*
 * A drop-down control entity; its three optional child elements are left out of the XML while they
 * are null.
 */
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A drop-down list of choices.
    /// </summary>
    public class FdtComboBoxControlInfo : FdtParameterControlInfo
    {
        [XmlElement("OverwriteSize")]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement("OverwriteLabelLines")]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        /// <summary>
        /// ViewDataBuilder sends an enumeration's choices through ControlDataInfo.ChoiceCollection,
        /// not through this property.
        /// </summary>
        [XmlElement("ChoiceCollection")]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }
    }
}
