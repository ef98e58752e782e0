using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel
{
    /// <summary>
    /// The frame element of CetControlAction: the actions asked about.
    /// </summary>
    public class CetControlActionFrame
    {
        [XmlArray("ActionList")]
        [XmlArrayItem("Action")]
        public List<CetControlActionEntry> ActionList { get; set; } = new List<CetControlActionEntry>();
    }
}
