using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using TORBEVEX.GeneratedDataModel.CetDtmInformation;
using TORBEVEX.UtilityLib;
using Xunit;

namespace Tests.GeneratedDataModel
{
    using Parameter = TORBEVEX.GeneratedDataModel.CetDtmInformation.Parameter;

    public class CetXmlTests
    {
        [Fact]
        public void ControlParametersSerializeWithTheElementNamesTheCodeReads()
        {
            var parameters = new CetControlParameters();
            parameters.ParameterGroup.Add(new ParameterGroup
            {
                id = ParameterGroupID.EthernetParameters,
                Parameter = { new Parameter { id = "DeviceName", value = "M1", lockedForChanges = true, lockedForChangesSpecified = true } }
            });
            parameters.ParameterGroup.Add(new ParameterGroup { id = ParameterGroupID.Task, value = "MAST", valueSpecified = true });
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            namespaces.Add("noNamespaceSchemaLocation", "CetControlParameter.xsd");

            string xml = FxmXmlSerializer.Serialize(parameters, namespaces);

            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal("CetControlParameter.xsd", root.Attribute(XNamespace.Xmlns + "noNamespaceSchemaLocation").Value);
            XElement parameter = root.Element("ParameterGroup").Element("Parameter");
            Assert.Equal(new[] { "EthernetParameters", "DeviceName", "M1", "true" },
                new[] { root.Element("ParameterGroup").Attribute("id").Value, parameter.Attribute("id").Value, parameter.Attribute("value").Value, parameter.Attribute("lockedForChanges").Value });
            var read = (CetControlParameters)FxmXmlSerializer.Deserialize(typeof(CetControlParameters), xml);
            Assert.Equal("MAST", read.ParameterGroup.Single(g => g.id == ParameterGroupID.Task).value);
        }
    }
}
