using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// One choice: the text shown and the value (tag) sent back.
    /// </summary>
    public class ChoiceInfo
    {
        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("tag")]
        public string Tag { get; set; }
    }
}
