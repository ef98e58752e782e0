using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// One check box per bit of a bit mask.
    /// </summary>
    public class FdtBitEnumeratedControlInfo : FdtParameterControlInfo
    {
        [XmlElement("OverwriteLabelLines")]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement("Validator")]
        public ValidatorInfo Validator { get; set; }

        [XmlElement("BitEnumeratorList")]
        public BitEnumeratorListInfo BitEnumeratorList { get; set; }
    }
}
