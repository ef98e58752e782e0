using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The application area: top-level generic views and tabbed containers.
    /// </summary>
    public class ApplicationAreaInfo
    {
        [XmlAttribute("enableIconTooltip")]
        public bool EnableIconTooltip { get; set; }

        [XmlElement("GenericView", typeof(GenericViewInfo))]
        [XmlElement("TabbedContainer", typeof(TabbedViewInfo))]
        public List<ViewLayoutInfo> ApplicationViews { get; set; } = new List<ViewLayoutInfo>();
    }
}
