using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// A list of I/O blocks.
    /// </summary>
    public class IOs
    {
        [XmlElement("IO")]
        public List<IO> IO { get; set; } = new List<IO>();
    }
}
