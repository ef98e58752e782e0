// Stand-in for the engineering frame that hosts the DTM: it creates the native services and the DTM object over the
// settings file, loads the project's data set, runs one DTM call per verb, prints the answer and saves the data set
// back when the DTM is dirty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORBEVEX.ConfigurationController;
using TORBEVEXInterop;
using Cet = TORBEVEX.ConfigurationController.Cet.CetControlInterfaceHandler;

namespace Frame
{
    public static class Program
    {
        private const string Usage = "usage: Frame.exe --settings FILE --project FILE [--role ROLE] [document OUT | export-io | " +
            "import-can FILE | tag TAG SYSTEMTAG | action-supported FILE | cet METHOD [FILE] | checksum]";

        [STAThread]
        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        /// <summary>Runs the frame with <paramref name="args"/>, printing to <paramref name="output"/>; gives the exit code.</summary>
        public static unsafe int Run(string[] args, TextWriter output)
        {
            var options = new Dictionary<string, string> { ["--role"] = "PlanningEngineer" };
            var verb = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("--") && i + 1 < args.Length)
                {
                    options[args[i]] = args[++i];
                }
                else
                {
                    verb.Add(args[i]);
                }
            }
            if (!options.TryGetValue("--settings", out var settings) || !options.TryGetValue("--project", out var project))
            {
                output.WriteLine(Usage);
                return 2;
            }
            settings = Path.GetFullPath(settings);
            var host = new FrameHost(output, options["--role"]);
            var dtm = new DeviceModel(settings, CLanguageSupport.Create(host), CLogger.Create(host),
                IDtmInfoService.Create(host), IUserDialogStub.Create(host), IDtmNotificationStub.Create(host),
                IAuditTrailStub.Create(host), IEtherNetIPBusInformationStub.Create(host), IChannelAdministrationStub.Create(host),
                NativeHost.NativeObject.Alloc<IUnityProEventLogger>(), ICetControlFrameIONamingHandler.Create(host),
                IFrameModification.Create(host), host);
            if (File.Exists(project))
            {
                dtm.Controller.LoadFromXml(File.ReadAllText(project));
                output.WriteLine("loaded " + project);
            }

            if (verb.Count == 0)
            {
                output.WriteLine("The configuration window (QuavoLix.UICtrl) is not in the build yet.");
                return 1;
            }

            int exitCode;
            try
            {
                exitCode = RunVerb(dtm.Controller, verb, settings, output);
            }
            catch (Exception e)
            {
                output.WriteLine($"{verb[0]} failed: {e.GetType().Name}: {e.Message}");
                exitCode = 1;
            }

            if (dtm.Controller.IsDirty())
            {
                File.WriteAllText(project, dtm.Controller.WriteToXml());
                dtm.Controller.ResetDirtyFlag();
                output.WriteLine("saved " + project);
            }
            return exitCode;
        }

        private static int RunVerb(ConfigurationController dtm, List<string> verb, string settings, TextWriter output)
        {
            string Arg(int index) => verb.Count > index ? verb[index] : throw new ArgumentException(Usage);
            string Input(int index) => verb.Count > index ? File.ReadAllText(verb[index]) : string.Empty;
            bool ok;
            string answer = null;
            switch (verb[0])
            {
                case "document":
                    File.WriteAllText(Arg(1), dtm.GetDocumentationXml(settings));
                    output.WriteLine("documentation written to " + verb[1]);
                    return 0;
                case "export-io":
                    dtm.UpdateParameterDocument();
                    return 0;
                case "import-can":
                    ok = dtm.CanConfigurationImporter.ImportConfigurationXml(File.ReadAllText(Arg(1)));
                    break;
                case "tag":
                    ok = dtm.SetDtmTagAndSystemTag(Arg(1), Arg(2));
                    break;
                case "action-supported":
                    ok = dtm.IsActionSupported(File.ReadAllText(Arg(1)), out answer);
                    break;
                case "cet":
                    ok = RunCet(dtm.CetControlInterfaceHandler, Arg(1), Input(2), out answer);
                    break;
                case "checksum":
                    output.WriteLine($"checksum 0x{dtm.CetControlInterfaceHandler.GetConfigurationHandler().GetPrmChecksum():X8}");
                    return 0;
                default:
                    output.WriteLine(Usage);
                    return 2;
            }
            output.WriteLine($"{string.Join(" ", verb.Take(2))}: {(ok ? "true" : "false")}");
            if (!string.IsNullOrEmpty(answer))
            {
                output.WriteLine(answer);
            }
            return ok ? 0 : 1;
        }

        private static bool RunCet(Cet handler, string method, string input, out string answer)
        {
            answer = null;
            switch (method)
            {
                case "SetActiveProfile": return handler.SetActiveProfile(input);
                case "GetActiveProfile": return handler.GetActiveProfile(out answer);
                case "GetProfileDescription": return handler.GetProfileDescription(out answer);
                case "GetProcessData": return handler.GetProcessData(input, out answer);
                case "BuildConfiguration": return handler.BuildConfiguration(input);
                case "GetConfiguration": return handler.GetConfiguration(input, out answer);
                case "SetControlParameters": return handler.SetControlParameters(input);
                case "GetControlParameters": return handler.GetControlParameters(input, out answer);
                case "GetLastModification":
                    answer = handler.GetLastModification();
                    return true;
                default: throw new ArgumentException("unknown CET method " + method);
            }
        }
    }
}
