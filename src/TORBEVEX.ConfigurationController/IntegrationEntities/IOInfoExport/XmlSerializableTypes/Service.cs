/*
 * Holds one CIP service for XML serialisation, with its code as an unsignedByte attribute and its
 * name as a string attribute, both in the DTMCIPDataTypeSchema namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
   public class Service
   {
      [XmlAttribute("serviceCode", DataType = "unsignedByte", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
      public byte ServiceCode;

      [XmlAttribute("serviceName", DataType = "string", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
      public string ServiceName;
   }
}
