using System;
using System.Collections.Generic;
using System.IO;
using Frame;
using TORBEVEX.ConfigurationController;
using Xunit;

namespace Tests.Controller
{
    /// <summary>
    /// Starts the DTM through the frame stand-in's own start code (FrameHost and DeviceModel over the shipped settings
    /// file, no project); what reached the frame is in the host's lists.
    /// </summary>
    public static class ControllerFixture
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The example CAN master/slave configuration shipped in data/.</summary>
        public static readonly string CanXml = File.ReadAllText(Path.Combine(Folder, "CanMasterSlaveConfiguration.xml"));

        public static (ConfigurationController Controller, FrameHost Host) Start()
        {
            var output = new StringWriter();
            var (dtm, host, _, _) = Program.Start(new[] { "--settings", Path.Combine(Folder, "TORBEVEX.DtmSettings.ini"), "--project", "" },
                output, new List<string>());
            Assert.DoesNotContain("log Error", output.ToString());
            return (dtm.Controller, host);
        }
    }
}
