using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmInformation
{
    /// <summary>
    /// Group ids: the named groups of the full set and the numbered groups of the incremental output.
    /// </summary>
    public enum ParameterGroupID
    {
        EthernetParameters,
        EthernetServices,
        Task,
        [XmlEnum("1")]
        Item1,
        [XmlEnum("2")]
        Item2,
        [XmlEnum("3")]
        Item3
    }
}
