/*
 * XML root wrapper that serializes a list of assemblies under an Assemblies element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TORBEVEX.CipDatatypes;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    [XmlRoot("LastCreatedAssemblies")]
    public class LastCreatedAssemblies
    {
        [XmlArray("Assemblies")]
        public List<FxmAssembly> Assemblies;
    }
}
