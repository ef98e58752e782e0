/*
 * An image control entity. Its int attributes have no Specified flags, so XmlSerializer always
 * writes them.
 */
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// An image, optionally clickable (ActionId).
    /// </summary>
    public class FdtImageControlInfo : FdtControlInfo
    {
        /// <summary>
        /// When not set, this is written as 0, as are height and width.
        /// </summary>
        [XmlAttribute("actionId")]
        public int ActionId { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }

        [XmlAttribute("width")]
        public int Width { get; set; }

        [XmlAttribute("imagePath")]
        public string ImagePath { get; set; }

        [XmlAttribute("resourceId")]
        public string ResourceId { get; set; }
    }
}
