using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// Whether an authorised address stands for its whole subnet. In_subnet/Out_of_subnet are the window's names.
    /// </summary>
    public enum SubnetState
    {
        Disabled = 0,
        Enabled = 1,
        [XmlIgnore]
        Out_of_subnet = Disabled,
        [XmlIgnore]
        In_subnet = Enabled
    }
}
