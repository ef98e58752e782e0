using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A button that triggers the action ActionId.
    /// </summary>
    public class FdtButtonControlInfo : FdtControlInfo
    {
        [XmlAttribute("actionId")]
        public int ActionId { get; set; }

        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }
    }
}
