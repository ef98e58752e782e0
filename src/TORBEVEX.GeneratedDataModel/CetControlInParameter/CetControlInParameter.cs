using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetControlInParameter
{
    /// <summary>
    /// Input of the CET get calls: the build type.
    /// </summary>
    [XmlRoot("CetControlInParameter")]
    public class CetControlInParameter
    {
        [XmlElement("BuildType")]
        public BuildType BuildType { get; set; }
    }
}
