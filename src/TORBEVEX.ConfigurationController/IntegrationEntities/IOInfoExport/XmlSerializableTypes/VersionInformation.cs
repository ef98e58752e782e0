/*
 * XmlSerializer mapping of a version record whose four fields are written as attributes in the
 * x-schema:FDTDataTypesSchema.xml namespace.
 */
using System;
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes
{
    public class VersionInformation
    {
        [XmlAttribute(AttributeName = "name", DataType = "string", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public string Name;
        [XmlAttribute(AttributeName = "vendor", DataType = "string", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public string Vendor;
        [XmlAttribute(AttributeName = "version", DataType = "string", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public string Version;
        /// <summary>
        /// The xs:date type makes XmlSerializer write and read only the date part, without the
        /// time.
        /// </summary>
        [XmlAttribute(AttributeName = "date", DataType = "date", Namespace = "x-schema:FDTDataTypesSchema.xml")]
        public DateTime Date;
    }
}
