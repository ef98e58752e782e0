/*
 * A caption control for the layout; when OverwriteSize is null, no OverwriteSize element is
 * written.
 */
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A group caption.
    /// </summary>
    public class FdtCaptionControlInfo : FdtControlInfo
    {
        [XmlElement("OverwriteSize")]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
