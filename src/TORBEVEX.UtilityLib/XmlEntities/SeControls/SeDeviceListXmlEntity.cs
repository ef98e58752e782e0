using System.Xml.Serialization;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The read-only grid of slave devices.
    /// </summary>
    public class SeDeviceListXmlEntity : FdtControlInfo
    {
        [XmlAttribute("dataSource")]
        public string DataSource { get; set; }
    }
}
