using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// The full set of control parameters exchanged with the engineering frame (CetControlParameter.xsd).
    /// </summary>
    [XmlRoot("CetControlParameters")]
    public class CetControlParameters
    {
        [XmlElement("ParameterGroup")]
        public List<ParameterGroup> ParameterGroup { get; set; } = new List<ParameterGroup>();
    }
}
