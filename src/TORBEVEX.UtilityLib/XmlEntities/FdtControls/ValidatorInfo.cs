using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A value check: Type "numericRange" (integer Min/Max) or "numericRange_double".
    /// </summary>
    public class ValidatorInfo
    {
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("min")]
        public string Min { get; set; }

        [XmlAttribute("max")]
        public string Max { get; set; }
    }
}
