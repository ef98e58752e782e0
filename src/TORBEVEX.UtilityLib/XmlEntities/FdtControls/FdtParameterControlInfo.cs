using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// Base of the controls that show a parameter value.
    /// </summary>
    public abstract class FdtParameterControlInfo : FdtControlInfo
    {
        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute("unit")]
        public string Unit { get; set; }
    }
}
