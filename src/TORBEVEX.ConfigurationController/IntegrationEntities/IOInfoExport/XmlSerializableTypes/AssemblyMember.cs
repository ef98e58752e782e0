/*
 * Holds one assembly member for XML serialisation. Position and size become unsignedInt attributes
 * and the reference becomes a child element, all in the FDTCIPChannelParameterSchema namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
   public class AssemblyMember
   {
      [XmlAttribute("memberPosition", DataType = "unsignedInt", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
      public uint MemberPosition;

      [XmlAttribute("memberSize", DataType = "unsignedInt", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
      public uint MemberSize;

      [XmlElement("AssemblyMemberReference", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
      public AssemblyMemberReference MemberReference;
   }
}
