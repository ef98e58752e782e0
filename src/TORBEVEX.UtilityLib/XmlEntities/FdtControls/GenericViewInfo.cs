/*
 * Describes one page of controls as XmlSerializer reads it: the page's layout attributes and, in
 * FdtControls, its child controls in document order. Each XmlElement attribute on that list maps
 * one element name to the class created for it, so a new kind of control on a page needs its own
 * entry there.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A page of controls; LayoutManager holds the name of a LayoutManager value.
    /// </summary>
    public class GenericViewInfo : ViewLayoutInfo
    {
        [XmlAttribute("autoSizeLabelWidths")]
        public bool AutoSizeLabelWidths { get; set; }

        /// <summary>
        /// Kept as the raw string from the XML; null when the attribute is missing.
        /// </summary>
        [XmlAttribute("layoutManager")]
        public string LayoutManager { get; set; }

        /// <summary>
        /// Zero when the verticalDivider attribute is missing.
        /// </summary>
        [XmlAttribute("verticalDivider")]
        public int VerticalDivider { get; set; }

        /// <summary>
        /// The child controls keep their XML order here; an element whose name is not mapped below
        /// does not become a control.
        /// </summary>
        [XmlElement("FdtTextControl", typeof(FdtTextControlInfo))]
        [XmlElement("FdtPackedAsciiControl", typeof(FdtPackedAsciiControlInfo))]
        [XmlElement("FdtComboBoxControl", typeof(FdtComboBoxControlInfo))]
        [XmlElement("FdtOptionControl", typeof(FdtOptionControlInfo))]
        [XmlElement("FdtBitEnumeratedControl", typeof(FdtBitEnumeratedControlInfo))]
        [XmlElement("FdtIpAddressControl", typeof(FdtIpAddressControlInfo))]
        [XmlElement("FdtStaticTextControl", typeof(FdtStaticTextControlInfo))]
        [XmlElement("FdtCaptionControl", typeof(FdtCaptionControlInfo))]
        [XmlElement("FdtImageControl", typeof(FdtImageControlInfo))]
        [XmlElement("FdtButtonControl", typeof(FdtButtonControlInfo))]
        [XmlElement("SeTextControl", typeof(SeTextControlInfo))]
        [XmlElement("SeNumericUpDownControl", typeof(SeNumericUpDownControlInfo))]
        [XmlElement("SeComboBoxControl", typeof(SeComboBoxControlInfo))]
        [XmlElement("SeEditableComboBoxControl", typeof(SeEditableComboBoxControlInfo))]
        [XmlElement("SeBitEnumeratedControl", typeof(SeBitEnumeratedControlInfo))]
        [XmlElement("SeAuthedAddressList", typeof(SeAuthedAddressListXmlEntity))]
        [XmlElement("SeDeviceList", typeof(SeDeviceListXmlEntity))]
        [XmlElement("SeVariableEditor", typeof(SeVariableEditorXmlEntity))]
        public List<FdtControlInfo> FdtControls { get; set; } = new List<FdtControlInfo>();
    }
}
