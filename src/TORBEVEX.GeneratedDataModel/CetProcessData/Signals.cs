using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// The bit signals inside a signal.
    /// </summary>
    public class Signals
    {
        [XmlElement("Signal")]
        public List<Signal> Signal { get; set; } = new List<Signal>();
    }
}
