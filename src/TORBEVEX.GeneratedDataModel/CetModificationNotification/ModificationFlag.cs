using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetModificationNotification
{
    /// <summary>
    /// One kind of change of a notice: whether it happened.
    /// </summary>
    public class ModificationFlag
    {
        [XmlAttribute]
        public bool value { get; set; }
    }
}
