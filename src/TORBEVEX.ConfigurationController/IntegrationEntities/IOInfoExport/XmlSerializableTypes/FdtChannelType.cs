/*
 * Holds the XML element for version information, which is serialised in the FDT data types schema
 * namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class FdtChannelType
    {
        [XmlElement("VersionInformation", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public VersionInformation VersionInformation;        
    }
}
