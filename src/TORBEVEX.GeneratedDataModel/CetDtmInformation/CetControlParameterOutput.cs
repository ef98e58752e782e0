using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// Incremental control parameters for the engineering frame (CetControlParameterOutputIncModif.xsd).
    /// </summary>
    [XmlRoot("CetControlParameterOutput")]
    public class CetControlParameterOutput
    {
        [XmlElement("CetControlFrame")]
        public CetControlFrame CetControlFrame { get; set; } = new CetControlFrame();
    }
}
