/*
 * Holds one CIP symbolic address string, which XmlSerializer writes as a "symbolicAddress"
 * attribute in the CIP data type schema namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class CipSymbolicAddress
    {
        [XmlAttribute( "symbolicAddress", Namespace = "x-schema:DTMCIPDataTypeSchema.xml", DataType = "string" )]
          public string SymbolicAddress;
    }
}
