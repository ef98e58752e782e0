using System.Xml.Serialization;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The product's check-box group over a bit mask.
    /// </summary>
    public class SeBitEnumeratedControlInfo : FdtBitEnumeratedControlInfo
    {
        [XmlElement("OverwriteSize")]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
