using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetControlInParameter
{
    /// <summary>
    /// The build type: 1 is an incremental build, anything else a full build.
    /// </summary>
    public class BuildType
    {
        [XmlAttribute]
        public int value { get; set; }
    }
}
