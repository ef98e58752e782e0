/*
 * CIP object identifier for the I/O info export: class and instance numbers serialized as
 * unsignedShort attributes in the DTM CIP data type schema namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class CipObjectId
    {
        [XmlAttribute("classId", Namespace = "x-schema:DTMCIPDataTypeSchema.xml", DataType = "unsignedShort")]
        public ushort ClassId;

        [XmlAttribute("instanceId", Namespace = "x-schema:DTMCIPDataTypeSchema.xml", DataType = "unsignedShort")]
        public ushort InstanceId;
    }
}
