/*
 * Holds one reference id, which XmlSerializer writes as an "idref" attribute in the FDT data types
 * schema namespace.
 */
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class AssemblyMemberReference
    {
        [XmlAttribute( "idref", Namespace = "x-schema:FDTDataTypesSchema.xml", DataType = "string" )]
        public string IdRef;
    }
}
