/*
 * Defines the XML-serializable FDT root of the CIP channel parameter schema, holding one channel
 * type and one channel, both in that schema's namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    [XmlRoot("FDT", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
    public class FdtChannelParameter
    {
        [XmlElement("FDTChannelType", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
        public FdtChannelType FdtChannelType;

        [XmlElement("FDTChannel", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
        public FdtChannel FdtChannel;
    }
}
