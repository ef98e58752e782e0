using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The run-time data of one control, matched to the layout control by Tag.
    /// Each XxxSpecified flag says whether the optional attribute Xxx is present.
    /// </summary>
    public class ControlDataInfo
    {
        [XmlAttribute("tag")]
        public string Tag { get; set; }

        [XmlAttribute("enabled")]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        /// <summary>
        /// The value as text for printing (e.g. the caption of the selected choice).
        /// </summary>
        [XmlAttribute("printValue")]
        public string PrintValue { get; set; }

        [XmlAttribute("unit")]
        public string Unit { get; set; }

        [XmlAttribute("modified")]
        public bool Modified { get; set; }

        [XmlIgnore]
        public bool ModifiedSpecified { get; set; }

        [XmlAttribute("refreshing")]
        public bool Refreshing { get; set; }

        [XmlIgnore]
        public bool RefreshingSpecified { get; set; }

        [XmlAttribute("available")]
        public bool Available { get; set; }

        [XmlIgnore]
        public bool AvailableSpecified { get; set; }

        [XmlAttribute("visible")]
        public bool Visible { get; set; }

        [XmlIgnore]
        public bool VisibleSpecified { get; set; }

        [XmlAttribute("semanticError")]
        public string SemanticError { get; set; }

        [XmlAttribute("inconsistentFlag")]
        public string InconsistentFlag { get; set; }

        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute("stringLength")]
        public int StringLength { get; set; }

        [XmlIgnore]
        public bool StringLengthSpecified { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }

        [XmlIgnore]
        public bool HeightSpecified { get; set; }

        [XmlAttribute("width")]
        public int Width { get; set; }

        [XmlIgnore]
        public bool WidthSpecified { get; set; }

        [XmlAttribute("imagePath")]
        public string ImagePath { get; set; }

        [XmlAttribute("resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// XML of a list control's data (device list, authorised addresses, variable pages).
        /// </summary>
        [XmlAttribute("dataSource")]
        public string DataSource { get; set; }

        /// <summary>
        /// The kind of a list control: "VariableEditor", "AuthedAddressList" or "AccessControl".
        /// </summary>
        [XmlAttribute("controlType")]
        public string ControlType { get; set; }

        [XmlElement("Validator")]
        public ValidatorInfo Validator { get; set; }

        [XmlElement("ChoiceCollection")]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }
    }
}
