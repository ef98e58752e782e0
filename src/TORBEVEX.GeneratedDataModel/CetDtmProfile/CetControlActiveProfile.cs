using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmProfile
{
    /// <summary>
    /// The active profile (CetControlActiveProfile.xsd); only the first entry counts.
    /// </summary>
    [XmlRoot("CetControlActiveProfile")]
    public class CetControlActiveProfile
    {
        [XmlElement("ActiveProfile")]
        public List<Profile> ActiveProfile { get; set; } = new List<Profile>();
    }
}
