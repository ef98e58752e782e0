using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// Action targets: 1 Ethernet parameters, 2 Ethernet services, 3 a task.
    /// </summary>
    public enum ActionID
    {
        [XmlEnum("1")]
        Item1 = 1,
        [XmlEnum("2")]
        Item2 = 2,
        [XmlEnum("3")]
        Item3 = 3
    }
}
