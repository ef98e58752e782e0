using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel
{
    /// <summary>
    /// The engineering frame's question whether an action is supported (CetControlAction.xsd).
    /// </summary>
    [XmlRoot("CetControlAction")]
    public class CetControlAction
    {
        [XmlElement("CetControlFrame")]
        public CetControlActionFrame CetControlFrame { get; set; } = new CetControlActionFrame();
    }
}
