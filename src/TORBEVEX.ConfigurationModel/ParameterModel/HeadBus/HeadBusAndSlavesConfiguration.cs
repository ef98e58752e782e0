using System.Xml.Linq;

namespace TORBEVEX.ConfigurationModel.ParameterModel.HeadBus
{
    /// <summary>
    /// The CAN head bus as last imported: the master's binary configuration (Base64, empty when none) and the baud rate.
    /// </summary>
    public class HeadBusAndSlavesConfiguration
    {
        public string BinaryConfiguration { get; set; } = string.Empty;

        public ushort BaudRate { get; set; }

        internal XElement ToXml()
        {
            return new XElement("HeadBus", new XAttribute("baudRate", BaudRate), new XElement("BinaryConfiguration", BinaryConfiguration));
        }

        internal void Load(XElement element)
        {
            BaudRate = (ushort)(int)element.Attribute("baudRate");
            BinaryConfiguration = element.Element("BinaryConfiguration").Value;
        }
    }
}
