using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// The action list and parameter groups of an incremental control-parameter exchange.
    /// </summary>
    public class CetControlFrame
    {
        [XmlElement("ActionList")]
        public ActionList ActionList { get; set; } = new ActionList();

        [XmlElement("ParameterGroups")]
        public ParameterGroups ParameterGroups { get; set; } = new ParameterGroups();
    }
}
