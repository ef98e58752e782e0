using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The navigation tree: root Entry elements.
    /// </summary>
    public class NavigationAreaInfo
    {
        [XmlElement("Entry")]
        public List<EntryInfo> Entries { get; set; } = new List<EntryInfo>();
    }
}
