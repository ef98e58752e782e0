/*
 * Reads the settings file shared with the controller tests and checks one flag, one parsed date,
 * and what the reader returns for a missing key or a missing section.
 */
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
            // A missing key and a missing section both yield an empty string rather than null or
            // an exception.
            Assert.Equal(string.Empty, _reader.GetProperty("DebugSettings", "NoSuchKey"));
            Assert.Equal(string.Empty, _reader.GetProperty("NoSuchSection", "AcceptsAnyProfile"));
        }
    }
}
