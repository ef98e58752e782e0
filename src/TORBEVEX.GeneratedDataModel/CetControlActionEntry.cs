using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel
{
    /// <summary>
    /// One action of CetControlAction, by its numeric id.
    /// </summary>
    public class CetControlActionEntry
    {
        [XmlAttribute]
        public int id { get; set; }
    }
}
