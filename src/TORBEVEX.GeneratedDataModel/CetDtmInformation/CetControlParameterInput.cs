using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// Incremental control parameters from the engineering frame: actions and the groups they refer to.
    /// </summary>
    [XmlRoot("CetControlParameterInput")]
    public class CetControlParameterInput
    {
        [XmlElement("CetControlFrame")]
        public CetControlFrame CetControlFrame { get; set; }
    }
}
