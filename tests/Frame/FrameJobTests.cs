/*
 * Runs the DTM's jobs through Frame.Program.Run, as the executable would, and checks exit codes
 * and printed output. Every Run call is a separate job on the same project.xml in a temporary
 * folder that belongs to one test. State therefore carries from one call to the next only through
 * that file: tags, imported CAN topology, profiles and parameters saved by one run are loaded by
 * the next. Argument building and the shared CAN data come from ControllerFixture.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;
using static Tests.Controller.ControllerFixture;

namespace Tests.Frame
{
    /// <summary>The DTM's jobs, each run as the frame stand-in runs it (Frame.exe's own code) on a project file of its own.</summary>
    public class FrameJobTests : IDisposable
    {
        /// <summary>
        /// A new GUID folder per test instance keeps the project files of tests that run in
        /// parallel apart.
        /// </summary>
        private readonly string _work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// Deletes the folder recursively, together with the project and documentation files the
        /// runs wrote.
        /// </summary>
        public void Dispose() => Directory.Delete(_work, true);

        [Fact]
        public void StartInitializesFromTheSettingsAndGivesTheIdentityToTheBusInformation()
        {
            // With no earlier run, checksum starts from the default settings, which is why the
            // identity shows ip 0.0.0.0.
            var (code, output) = Run("checksum");

            Assert.Equal(0, code);
            Assert.Contains("bus device identity vendor 1 type 12 product 1 \"TORBEVEX EtherNet/IP module\" rev 2.5 ip 0.0.0.0", output);
        }

        [Fact]
        public void AChangedDataSetIsSavedAndLoadedByTheNextRun()
        {
            // The first run saves the tag into project.xml, and the documentation run that follows
            // must load it from there.
            Run("tag", "EIP_7", "SYS_7");
            Assert.Contains("EIP_7", File.ReadAllText(Work("project.xml")));
            var (_, output) = Run("document", Work("doc.xml"));

            Assert.Contains("loaded", output);
            // The documentation names the data set after the saved tag, which shows that the
            // second run read the first run's file.
            Assert.Equal("EIP_7", VersionInformation(Work("doc.xml")).Attribute("name").Value);
        }

        [Fact]
        public void DocumentationListsThePagesAndTheirValues()
        {
            Assert.Equal(0, Run("import-can", CanFile).Code);
            Assert.Equal(0, Run("document", Work("doc.xml")).Code);

            // Each page of the documentation is a DocumentVariables element. Elements are matched
            // by local name, so any XML namespace is ignored.
            var pages = XDocument.Load(Work("doc.xml")).Descendants().Where(e => e.Name.LocalName == "DocumentVariables").ToList();
            var ip = pages.Single(p => p.Attributes().Any(a => a.Value == "##CONFIG_TITLE_IP"));
            Assert.Contains(ip.Elements(), v => v.Attributes().Select(a => a.Value).SequenceEqual(new[] { "##CONFIG_IP_ADDRESS", "192.168.0.12" }));
            var inputs = pages.First(p => p.Attributes().Any(a => a.Value == "##VARIABLE_EDITOR_TABBAR_TITLE_INPUT"));
            Assert.Contains(inputs.Elements(), v => v.Attributes().First().Value == "StatusWord");
        }

        [Fact]
        public void CanImportBuildsTopologyChannelsAndConnectionsAndRefusesAFileWithAnError()
        {
            var (code, output) = Run("import-can", CanFile);
            Assert.Equal(0, code);
            // The dtmId is empty because no tag was set on this project before the import.
            Assert.Contains("modification validated (dtmId \"\"): IoVariableLayoutChange ProcessImagesizeChange ConfigurationParameterChange " +
                "InputDataRealsizeinByte=135 OutputDataRealsizeinByte=37", output);
            Assert.Contains("channel InputChannel_1: input, assembly size 135", output);
            Assert.Contains("bus assembly member IoBlock_1.In.Sensor_2 tag Sensor_2 type 193 bits 1", output);
            // The imported slave device must also show up in the process data that a separate cet
            // run reads.
            Assert.Contains("<Device id=\"Slave_3\" typeName=\"IoBlock_1\"", Run("cet", "GetProcessData").Output);

            // Renames Drive_1 to Drive_9 and removes the whole IoBlock_1 device. A second import
            // then has to report a tag rename as well as a layout change.
            File.WriteAllText(Work("renamed.xml"), Regex.Replace(CanXml.Replace("tag=\"Drive_1\"", "tag=\"Drive_9\""), "<Device tag=\"IoBlock_1\".*?</Device>", "", RegexOptions.Singleline));
            Assert.Contains("modification validated (dtmId \"\"): IoVariableTagRename IoVariableLayoutChange ProcessImagesizeChange ConfigurationParameterChange",
                Run("import-can", Work("renamed.xml")).Output);

            (code, output) = Run("import-can", Data("CanUnsupportedDataType.xml"));
            // Exit code 1, with the exception text printed, marks a failed import.
            Assert.Equal(1, code);
            Assert.Contains("import-can failed: FxmException: Not supported signal data type: Float99!", output);
        }

        [Fact]
        public void ExportIoGivesChannelsConnectionsAndBusInformationToTheFrame()
        {
            var (code, output) = Run("export-io");

            Assert.Equal(0, code);
            // Without an import, export-io reports the default channels: 128 input bytes with 41
            // members and 32 output bytes with 15 members.
            Assert.Contains("channel InputChannel_1: input, assembly size 128, 41 members", output);
            Assert.Contains("channel OutputChannel_1: output, assembly size 32, 15 members", output);
            Assert.Contains("bus connection PlcTask_Connection_1 \"Connection-1 Exclusive owner\" path 340401000C0001008205200424642C662C65800000 " +
                "O2T RPI 63000 size 1400 format OutputChannel_1, T2O RPI 63000 size 1400 format InputChannel_1", output);
            Assert.Contains("bus assembly member DEVICE_NAME tag DEVICE_NAME type 208 bits 128", output);
        }

        [Fact]
        public void TagIsTakenAndAChangeOfALoadedDataSetGoesThroughTheFramesModificationCheck()
        {
            // The first tag run creates project.xml, so the next run finds a loaded data set.
            Assert.Contains("tag EIP_1: true", Run("tag", "EIP_1", "SYS_1").Output);

            // An empty tag with a new system tag changes the loaded data set, and the frame must
            // validate that change under dtmId "SYS_2".
            var (code, output) = Run("tag", "", "SYS_2");

            Assert.Equal(0, code);
            Assert.Contains("modification validated (dtmId \"SYS_2\"): ConfigurationParameterChange", output);
            Assert.Contains("tag : true", output);
        }

        [Fact]
        public void ActionSupportedAnswersForASupportedAndAnUnsupportedAction()
        {
            var (code, output) = Run("action-supported", Data("ActionSupported.xml"));
            Assert.Equal(0, code);
            Assert.Contains("message=\"N/A\"", output);

            (code, output) = Run("action-supported", Data("ActionUnsupported.xml"));
            // An unsupported action gives exit code 1 and carries the handler's reason in the
            // message attribute.
            Assert.Equal(1, code);
            Assert.Contains("message=\"This DTM does not support to scan the network.\"", output);
        }

        [Fact]
        public void CetCallsSetProfilesAndParametersAndBuildTheConfigurationImage()
        {
            // Each cet call is its own run, so each Get call reads what an earlier Set call saved
            // to project.xml.
            Assert.Equal(0, Run("cet", "SetActiveProfile", Data("ProfileCimr.xml")).Code);
            Assert.Contains("<ActiveProfile id=\"4\" name=\"CIMR profile\"", Run("cet", "GetActiveProfile").Output);
            var (code, output) = Run("cet", "SetActiveProfile", Data("ProfileUnsupported.xml"));
            Assert.Equal(1, code);
            // Profile 8 is refused with exit code 1. The earlier CIMR profile, id 4, was accepted.
            Assert.Contains("This DTM does not support the provided profile(8).", output);
            Assert.Contains("<ProfileSupported id=\"32\" name=\"DIMR profile\"", Run("cet", "GetProfileDescription").Output);

            Assert.Equal(0, Run("cet", "SetControlParameters", Data("ControlParameters.xml")).Code);
            output = Run("cet", "GetControlParameters").Output;
            Assert.Contains("<Parameter id=\"IPAddress\" value=\"192.168.10.20\"", output);
            Assert.Contains("<Parameter id=\"Period\" value=\"50\" />", output);
            // Changing the IP address and period is recorded as an EthernetParametersChange
            // modification.
            Assert.Contains("EthernetParametersChange", Run("cet", "GetLastModification").Output);
            Assert.Contains("<Connection connectionId=\"PlcTask_Connection_1\"", Run("cet", "GetProcessData").Output);

            Assert.Equal(0, Run("cet", "BuildConfiguration").Code);
            // Takes the base64 dataStream attribute from the GetConfiguration output and decodes
            // it into the configuration image.
            var image = Convert.FromBase64String(Regex.Match(Run("cet", "GetConfiguration").Output, "dataStream=\"([^\"]+)\"").Groups[1].Value);
            // The checksum job must print the image's first four bytes, read as a UInt32 in
            // machine byte order, as eight hex digits.
            Assert.Contains($"checksum 0x{BitConverter.ToUInt32(image, 0):X8}", Run("checksum").Output);
        }

        /// <summary>
        /// Runs one job on this test's project.xml and returns its exit code together with
        /// everything it wrote.
        /// </summary>
        private (int Code, string Output) Run(params string[] verb)
        {
            var output = new StringWriter();
            return (global::Frame.Program.Run(Args(Work("project.xml"), verb), output), output.ToString());
        }

        private string Work(string name) => Path.Combine(_work, name);

        /// <summary>
        /// Takes the first child of the documentation's root whose local name is
        /// VersionInformation.
        /// </summary>
        private static XElement VersionInformation(string documentation) =>
            XDocument.Load(documentation).Root.Elements().First(e => e.Name.LocalName == "VersionInformation");
    }
}
