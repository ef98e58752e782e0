using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetModificationNotification
{
    /// <summary>
    /// The process-image size change of a notice, with the new sizes.
    /// </summary>
    public class ProcessImagesizeChange : ModificationFlag
    {
        [XmlArray("ProcessImageList")]
        [XmlArrayItem("ProcessImage")]
        public List<ProcessImage> ProcessImageList { get; set; } = new List<ProcessImage>();
    }
}
