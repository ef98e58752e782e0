using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// Base of the views of the application area.
    /// </summary>
    public abstract class ViewLayoutInfo
    {
        [XmlAttribute("viewId")]
        public string ViewId { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("helpContextId")]
        public string HelpContextId { get; set; }
    }
}
