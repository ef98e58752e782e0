using System.Linq;
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport;
using Xunit;

namespace Tests.Controller
{
    [Collection("Controller")]
    public class CipAssemblyAndConnectionTests
    {
        [Fact]
        public void TwoSlavesGiveOnePairedInputAndOutputAssembly()
        {
            var controller = ControllerFixture.Start().Controller;
            Assert.True(controller.CanConfigurationImporter.ImportConfigurationXml(ControllerFixture.CanXml));

            var assemblies = new CipAssemblyCreator(controller.ConfigurationModel).CreateAssemblies();
            var connection = Assert.Single(new CipConnectionCreator(controller).CreateConnections(assemblies));

            Assert.Equal(new ushort[] { 101, 102 }, assemblies.Select(assembly => assembly.InstanceId));
            Assert.Equal((101, 102), (connection.InputAssembly.InstanceId, connection.OutputAssembly.InstanceId));
            Assert.Equal(new[] { "Slave_2", "Slave_3" }, connection.InputAssembly.DeviceIds);
            Assert.Equal(new[] { "Slave_2", "Slave_3" }, connection.OutputAssembly.DeviceIds);
            Assert.Contains(connection.InputAssembly.Members, member => member.Definition.Identifier == "Drive_1.In.StatusWord");
            Assert.Contains(connection.OutputAssembly.Members, member => member.Definition.Identifier == "IoBlock_1.Out.Outputs");
        }
    }
}
