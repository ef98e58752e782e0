using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetModificationNotification
{
    /// <summary>
    /// A process image by name with its size in bytes.
    /// </summary>
    public class ProcessImage
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public long size { get; set; }
    }
}
