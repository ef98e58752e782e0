using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// The parameter groups of an incremental exchange.
    /// </summary>
    public class ParameterGroups
    {
        [XmlElement("ParameterGroup")]
        public List<ParameterGroup> ParameterGroup { get; set; } = new List<ParameterGroup>();
    }
}
