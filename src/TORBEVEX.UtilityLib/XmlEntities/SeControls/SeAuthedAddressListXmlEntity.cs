using System.Xml.Serialization;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The authorised-address list editor of the security page.
    /// </summary>
    public class SeAuthedAddressListXmlEntity : FdtParameterControlInfo
    {
        [XmlAttribute("dataSource")]
        public string DataSource { get; set; }
    }
}
