using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A tabbed container: one tab per contained view.
    /// </summary>
    public class TabbedViewInfo : ViewLayoutInfo
    {
        [XmlElement("GenericView", typeof(GenericViewInfo))]
        [XmlElement("TabbedContainer", typeof(TabbedViewInfo))]
        public List<ViewLayoutInfo> TabbedViews { get; set; } = new List<ViewLayoutInfo>();
    }
}
