/*
 * Checks how CipAssemblyCreator splits the imported CAN slaves' IO into CIP assemblies and how
 * CipConnectionCreator pairs them. The shipped configuration gives one input and one output
 * assembly joined by one connection. Three large slaves spread over six assemblies within the size
 * limit, and a device too large for an empty assembly is refused at import. CanConfiguration
 * builds the CAN XML imported here and in CetConfigurationTests, with tags Dev_2, Dev_3, ... for
 * its first, second, ... tuple.
 */
using System.Linq;
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport;
using TORBEVEX.Exceptions;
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

            // The shipped configuration must give instance 101 as the input assembly and 102 as
            // the output one, each holding the data of both slaves.
            Assert.Equal(new ushort[] { 101, 102 }, assemblies.Select(assembly => assembly.InstanceId));
            Assert.Equal((101, 102), (connection.InputAssembly.InstanceId, connection.OutputAssembly.InstanceId));
            Assert.Equal(new[] { "Slave_2", "Slave_3" }, connection.InputAssembly.DeviceIds);
            Assert.Equal(new[] { "Slave_2", "Slave_3" }, connection.OutputAssembly.DeviceIds);
            Assert.Contains(connection.InputAssembly.Members, member => member.Definition.Identifier == "Drive_1.In.StatusWord");
            Assert.Contains(connection.OutputAssembly.Members, member => member.Definition.Identifier == "IoBlock_1.Out.Outputs");
        }

        /// <summary>CAN configuration of slaves 2, 3, ... with the inputs and outputs given (Signal elements), in one shared process image.</summary>
        internal static string CanConfiguration(params (string Inputs, string Outputs)[] devices) =>
            "<MasterSlaveConfiguration><Master id='M' descriptor='Line' protocol='CANopen'><Devices>" + string.Concat(devices.Select((device, i) =>
                $"<Device tag='Dev_{i + 2}' id='Slave_{i + 2}' vendorName='ACME' productName='P' partNumber='P{i + 2}' revisionNumber='1.0'>" +
                $"<DeviceTopologicalInformation dropNumber='{i + 2}'/><IOs><Input>{device.Inputs}</Input><Output>{device.Outputs}</Output></IOs></Device>")) +
            "</Devices></Master></MasterSlaveConfiguration>";

        [Fact]
        public void DevicesOverThreeAssembliesStayWithinTheLimitAndEachStartsItsAssemblysDataArea()
        {
            var controller = ControllerFixture.Start().Controller;
            // Three slaves of 1001 bytes each way: a byte with a bit (bit 1) and a 1000-byte block after it.
            string Signals(int slave, bool bit) => $"<Signal tag='Flags' position='{slave * 1001}' dataType='Unsigned8'>" + (bit ? "<BoolSignal tag='Ready' bitOffset='1'/>" : "") +
                $"</Signal><Signal tag='Block' position='{slave * 1001 + 1}' dataType='OctetString' arrayOrStringLength='1000'/>";
            // Slave 0 takes bytes 0 to 1000, slave 1 bytes 1001 to 2001 and slave 2 bytes 2002 to
            // 3002; only the input side carries the Ready bit.
            Assert.True(controller.CanConfigurationImporter.ImportConfigurationXml(CanConfiguration(Enumerable.Range(0, 3).Select(slave => (Signals(slave, true), Signals(slave, false))).ToArray())));

            var assemblies = new CipAssemblyCreator(controller.ConfigurationModel).CreateAssemblies();

            // 11200 bits are 1400 bytes, so no assembly can take two slaves' 2002 bytes, and each
            // direction needs three assemblies, six in all.
            Assert.Equal(6, assemblies.Count);
            Assert.All(assemblies, assembly =>
            {
                Assert.True(assembly.DataBitSize <= 11200);
                int flags = assembly.Members.FindIndex(member => member.Definition.Identifier.EndsWith(".Flags"));
                // Positions are in bits. Flags must start where the member before it ends, so
                // every assembly must have a member ahead of Flags, and Block starts one byte (8
                // bits) after Flags.
                Assert.Equal(assembly.Members[flags - 1].Position + assembly.Members[flags - 1].Size, assembly.Members[flags].Position);
                Assert.Equal(assembly.Members[flags].Position + 8, assembly.Members.Single(member => member.Definition.Identifier.EndsWith(".Block")).Position);
                // Ready sits at bit 1 of Flags in the input assemblies; no output assembly has
                // one.
                Assert.Equal(assembly.IsInputAssembly ? new[] { assembly.Members[flags].Position + 1 } : new uint[0],
                    assembly.Members.Where(member => member.Definition.Identifier.EndsWith(".Ready")).Select(ready => ready.Position));
            });
        }

        [Fact]
        public void ADeviceLargerThanAnEmptyAssemblyIsRefused()
        {
            var controller = ControllerFixture.Start().Controller;
            const string Small = "<Signal tag='Flags' position='0' dataType='Unsigned8'/>";
            // 1500 bytes exceeds the 1400-byte (11200-bit) limit checked above, so the device fits
            // no assembly even alone.
            const string Large = "<Signal tag='Block' position='0' dataType='OctetString' arrayOrStringLength='1500'/>";

            // Refusal is an FxmException naming the direction and the device tag; a large input
            // and a large output are each refused while the other side stays small.
            Assert.Contains("input data of device Dev_2", Assert.Throws<FxmException>(() => controller.CanConfigurationImporter.ImportConfigurationXml(CanConfiguration((Large, Small)))).Message);
            Assert.Contains("output data of device Dev_2", Assert.Throws<FxmException>(() => controller.CanConfigurationImporter.ImportConfigurationXml(CanConfiguration((Small, Large)))).Message);
        }
    }
}
