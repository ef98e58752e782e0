using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// One check box of a bit-enumerated control; Value is its bit mask.
    /// </summary>
    public class BitEnumeratorInfo
    {
        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute("value")]
        public uint Value { get; set; }
    }
}
