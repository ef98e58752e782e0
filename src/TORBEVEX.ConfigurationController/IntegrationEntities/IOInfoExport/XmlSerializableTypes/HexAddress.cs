/*
 * Holds an ePath attribute that XML serialisation writes and reads as base64 binary in the CIP
 * data type schema namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class HexAddress
    {
        [XmlAttribute("ePath", DataType = "base64Binary", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
        public byte[] EPath;
    }
}
