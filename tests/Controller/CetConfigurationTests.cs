using System;
using TORBEVEX.GeneratedDataModel.CetControlConfiguration;
using TORBEVEX.UtilityLib;
using Xunit;

namespace Tests.Controller
{
    [Collection("Controller")]
    public class CetConfigurationTests
    {
        private static byte[] PrmImage(TORBEVEX.ConfigurationController.ConfigurationController controller)
        {
            Assert.True(controller.CetControlInterfaceHandler.GetConfiguration("", out var xml));
            var configuration = (CetControlConfiguration)FxmXmlSerializer.Deserialize(typeof(CetControlConfiguration), xml);
            return Convert.FromBase64String(configuration.Dataset.Stream.dataStream);
        }

        /// <summary>Plain bitwise CRC-32 (reflected 0xEDB88320), over the image with its CRC field zeroed.</summary>
        private static uint Crc32(byte[] image)
        {
            var crc = 0xFFFFFFFFu;
            for (var i = 0; i < image.Length; i++)
            {
                crc ^= i < 4 ? 0u : image[i];
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
                }
            }

            return ~crc;
        }

        [Fact]
        public void PrmImageStartsWithItsCrcAndGrowsWithTheSlavesIo()
        {
            var controller = ControllerFixture.Start().Controller;
            var empty = PrmImage(controller);

            Assert.True(controller.CanConfigurationImporter.ImportConfigurationXml(ControllerFixture.CanXml));
            var withSlaves = PrmImage(controller);

            Assert.Equal(Crc32(empty), BitConverter.ToUInt32(empty, 0));
            Assert.Equal(Crc32(withSlaves), BitConverter.ToUInt32(withSlaves, 0));
            Assert.True(withSlaves.Length > empty.Length);
            Assert.Equal(BitConverter.ToUInt32(withSlaves, 0), controller.CetControlInterfaceHandler.GetConfigurationHandler().GetPrmChecksum());
        }
    }
}
