using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// The topology of the process image: the master (this module).
    /// </summary>
    public class TopologyInformation
    {
        [XmlElement("Master")]
        public Master Master { get; set; }
    }
}
