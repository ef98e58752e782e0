/*
 * Describes one channel in a shape XmlSerializer can read and write: its public fields map to XML
 * attributes and child elements. Each one is tied to one of several x-schema namespaces, so the
 * XML names and namespaces in the attributes, not the field names, decide what matches on input
 * and output.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class FdtChannel
    {
        [XmlAttribute("tag", DataType = "string", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public string Tag;

        [XmlAttribute("id", DataType = "string", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public string Id;

        [XmlAttribute("protectedByChannelAssignment", DataType = "boolean", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
        public bool ProtectedByChannelAssignment;

        [XmlAttribute("dataType", DataType = "string", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public string DataType;

        /// <summary>
        /// Serialized as the XML Schema unsignedInt type, which matches the uint range.
        /// </summary>
        [XmlAttribute("assemblySize", DataType = "unsignedInt", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
        public uint AssemblySize;

        [XmlAttribute("signalType", DataType = "string", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public string SignalType;

        [XmlAttribute("frameApplicationTag", DataType = "string", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
        public string FrameApplicationTag;

        /// <summary>
        /// Written as a ServiceSet wrapper element whose entries are Service elements in a
        /// different namespace from the wrapper.
        /// </summary>
        [XmlArray("ServiceSet", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
        [XmlArrayItem("Service", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
        public Service[] ServiceSet;

        [XmlElement("CIPObjectAddress", Namespace = "x-schema:DTMCIPDataTypeSchema.xml")]
        public CipObjectAddress ObjectAddress;

        /// <summary>
        /// Without an XmlArrayItem attribute, each entry's element name comes from its type name.
        /// </summary>
        [XmlArray("AssemblyMembers", Namespace = "x-schema:FDTCIPChannelParameterSchema.xml")]
        public AssemblyMember[] AssemblyMembers;
    }
}
