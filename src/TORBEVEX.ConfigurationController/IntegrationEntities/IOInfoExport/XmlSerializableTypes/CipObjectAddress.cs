/*
 * XML-serializable CIP object address holding three address forms (object ID, symbolic address,
 * hex address), each written as an element in the DTMCIPDataTypeSchema namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class CipObjectAddress
    {
        [XmlElement("CIPObjectId", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
        public CipObjectId ObjectId;
        [XmlElement("CIPSymbolicAddress", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
        public CipSymbolicAddress SymbolicAddress;
        [XmlElement("HexAddress", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
        public HexAddress HexAddress;
    }
}
