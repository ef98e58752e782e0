using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Frame;
using TORBEVEX.ConfigurationController;
using Xunit;

namespace Tests.Controller
{
    /// <summary>
    /// Starts the DTM through the frame stand-in's own start code (FrameHost and DeviceModel over the shipped settings
    /// file, no project); what reached the frame is in the host's lists. Also the files beside the tests and the frame
    /// stand-in's options over them, for the tests that run the frame.
    /// </summary>
    public static class ControllerFixture
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public static readonly string SettingsFile = Path.Combine(Folder, "TORBEVEX.DtmSettings.ini");

        /// <summary>The example CAN master/slave configuration shipped in data/.</summary>
        public static readonly string CanFile = Path.Combine(Folder, "CanMasterSlaveConfiguration.xml");

        public static readonly string CanXml = File.ReadAllText(CanFile);

        /// <summary>An input file of tests/Frame/Data.</summary>
        public static string Data(string name) => Path.Combine(Folder, "Frame", "Data", name);

        /// <summary>The frame's options: the shipped settings file, the project file, then the verb.</summary>
        public static string[] Args(string project, params string[] verb) =>
            new[] { "--settings", SettingsFile, "--project", project }.Concat(verb).ToArray();

        public static (ConfigurationController Controller, FrameHost Host) Start()
        {
            var output = new StringWriter();
            var (dtm, host, _, _) = Program.Start(Args(""), output, new List<string>());
            Assert.DoesNotContain("log Error", output.ToString());
            return (dtm.Controller, host);
        }
    }
}
