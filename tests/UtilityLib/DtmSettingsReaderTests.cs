using System;
using System.Globalization;
using Tests.Controller;
using TORBEVEX.UtilityLib;
using Xunit;

namespace Tests.UtilityLib
{
    public class DtmSettingsReaderTests
    {
        private readonly DtmSettingsReader _reader = new DtmSettingsReader(ControllerFixture.SettingsFile);

        [Fact]
        public void ShippedFileGivesKeysWithDebugFlagsOff()
        {
            Assert.Equal("0", _reader.GetProperty("DebugSettings", "DebugModificationNotificationXmlFile"));
            Assert.Equal(new DateTime(2026, 1, 15), DateTime.Parse(_reader.GetProperty("ProcessChannelVersionInformation", "Date"), CultureInfo.InvariantCulture));
            Assert.Equal(string.Empty, _reader.GetProperty("DebugSettings", "NoSuchKey"));
            Assert.Equal(string.Empty, _reader.GetProperty("NoSuchSection", "AcceptsAnyProfile"));
        }

        [Fact]
        public void IdentityComesFromDeviceIdentitySection()
        {
            DeviceIdentInfo identity = _reader.GetDeviceIdentityInfo();

            Assert.Equal("TORBEVEX EtherNet/IP module", identity.ProductName);
            Assert.Equal(new object[] { (ushort)1, (ushort)12, (ushort)1, (byte)2, (byte)5, 1u },
                new object[] { identity.VendorId, identity.DeviceType, identity.ProductCode, identity.MajorRevision, identity.MinorRevision, identity.SerialNumber });
        }
    }
}
