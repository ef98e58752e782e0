/*
 * Checks the PRM image that the controller puts in its CET configuration. Its first four bytes
 * hold a CRC-32 of the image, matching the configuration handler's checksum, and the image grows
 * when CAN slaves are imported. Its declared size must hold past 32767 bytes, and the PRM helper
 * must pass its fallback strategy on to the generator. Each test starts its own controller through
 * ControllerFixture.
 */
using System;
using System.Linq;
using TORBEVEX.ConfigurationController.Cet;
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
            // GetConfiguration must succeed; the image is the Base64 text of the dataset's stream,
            // decoded here to bytes.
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
                // Bytes 0 to 3 hold the CRC itself, so they enter the sum as zeros.
                crc ^= i < 4 ? 0u : image[i];
                for (var bit = 0; bit < 8; bit++)
                {
                    // The mask is all ones when the low bit is 1, since -(int)1 is -1, or
                    // 0xFFFFFFFF as uint, and zero otherwise, so the polynomial is applied only
                    // when a 1 bit is shifted out.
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

            // The empty image and the one with slaves must each carry their own CRC, and
            // GetPrmChecksum must answer the stored value.
            Assert.Equal(Crc32(empty), BitConverter.ToUInt32(empty, 0));
            Assert.Equal(Crc32(withSlaves), BitConverter.ToUInt32(withSlaves, 0));
            Assert.True(withSlaves.Length > empty.Length);
            Assert.Equal(BitConverter.ToUInt32(withSlaves, 0), controller.CetControlInterfaceHandler.GetConfigurationHandler().GetPrmChecksum());
        }

        [Fact]
        public void AnImageOfMoreThan32KBytesGivesItsSize()
        {
            var controller = ControllerFixture.Start().Controller;
            // 700 one-byte signals at positions 0 to 699, used as both the inputs and the outputs
            // of one slave, Dev_2.
            string signals = string.Concat(Enumerable.Range(0, 700).Select(i => $"<Signal tag='S{i}' position='{i}' dataType='Unsigned8'/>"));
            Assert.True(controller.CanConfigurationImporter.ImportConfigurationXml(CipAssemblyAndConnectionTests.CanConfiguration((signals, signals))));

            Assert.True(controller.CetControlInterfaceHandler.GetConfiguration("", out var xml));
            var dataset = ((CetControlConfiguration)FxmXmlSerializer.Deserialize(typeof(CetControlConfiguration), xml)).Dataset;

            // The size must pass short.MaxValue (32767) and still equal the decoded stream's
            // length.
            Assert.True(dataset.dataSize > short.MaxValue);
            Assert.Equal(Convert.FromBase64String(dataset.Stream.dataStream).Length, dataset.dataSize);
        }

        [Fact]
        public void TheFallbackStrategySetThroughThePrmHelperIsTheOneItGivesTheGenerator()
        {
            var helper = new PrmDataHelper(ControllerFixture.Start().Controller.ConfigurationModel);

            helper.SetFallbackStrategy(2);

            Assert.Equal(2, helper.GetPrmGeneratorParameter().FallbackStrategy);
        }
    }
}
