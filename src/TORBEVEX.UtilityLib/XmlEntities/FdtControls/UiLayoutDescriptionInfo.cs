using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The layout XML's root: the application area first, then the navigation area.
    /// </summary>
    [XmlRoot("UiLayoutDescription")]
    public class UiLayoutDescriptionInfo
    {
        [XmlElement("ApplicationArea")]
        public ApplicationAreaInfo ApplicationArea { get; set; }

        [XmlElement("NavigationArea")]
        public NavigationAreaInfo NavigationArea { get; set; }
    }
}
