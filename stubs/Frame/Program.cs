// Stand-in for the engineering frame that hosts the DTM: it creates the native services and the DTM object over the
// settings file, loads the project's data set, runs one DTM call per verb and prints the answer, or opens the DTM's
// configuration window when there is no verb, and saves the data set back when the DTM is dirty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORBEVEX.ConfigurationController;
using TORBEVEXInterop;
using Cet = TORBEVEX.ConfigurationController.Cet.CetControlInterfaceHandler;

namespace Frame
{
    public static class Program
    {
        private const string Usage = "usage: Frame.exe --settings FILE --project FILE [--role ROLE] [--cet-event ID=VALUE ...] " +
            "[(no verb: the window) | document OUT | export-io | " +
            "import-can FILE | tag TAG SYSTEMTAG | action-supported FILE | cet METHOD [FILE] | checksum]";

        [STAThread]
        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        /// <summary>Runs the frame with <paramref name="args"/>, printing to <paramref name="output"/>; gives the exit code.</summary>
        public static int Run(string[] args, TextWriter output)
        {
            var verb = new List<string>();
            var (dtm, host, project, settings) = Start(args, output, verb);
            if (dtm == null)
            {
                output.WriteLine(Usage);
                return 2;
            }

            if (verb.Count == 0)
            {
                using (var window = new FrameWindow(dtm, host, () => Save(dtm, project, output)))
                {
                    if (!window.Opened)
                    {
                        output.WriteLine("The configuration window refused to open.");
                        return 1;
                    }
                    host.Answer = FrameWindow.AskUser;
                    Application.Run(window);
                    return 0;
                }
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
            Save(dtm, project, output);
            return exitCode;
        }

        /// <summary>
        /// Opens the configuration window as a run without a verb does, without running it (the caller shows it and drives
        /// it); null when the options are missing.
        /// </summary>
        public static FrameWindow Open(string[] args, TextWriter output)
        {
            var (dtm, host, project, _) = Start(args, output, new List<string>());
            return dtm == null ? null : new FrameWindow(dtm, host, () => Save(dtm, project, output));
        }

        /// <summary>Reads the options, creates the services and the DTM and loads the project; no DTM when options are missing.</summary>
        public static unsafe (DeviceModel Dtm, FrameHost Host, string Project, string Settings) Start(string[] args, TextWriter output,
            List<string> verb)
        {
            var options = new Dictionary<string, string> { ["--role"] = "PlanningEngineer" };
            var cetEvents = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--cet-event" && i + 1 < args.Length)
                {
                    cetEvents.Add(args[++i]);
                }
                else if (args[i].StartsWith("--") && i + 1 < args.Length)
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
                return default;
            }
            settings = Path.GetFullPath(settings);
            var host = new FrameHost(output, options["--role"]);
            host.CetEvents.AddRange(cetEvents);
            var dtm = new DeviceModel(settings, CLanguageSupport.Create(host), CLogger.Create(host),
                IDtmInfoService.Create(host), IUserDialogStub.Create(host), IDtmNotificationStub.Create(host),
                IAuditTrailStub.Create(host), IEtherNetIPBusInformationStub.Create(host), IChannelAdministrationStub.Create(host),
                NativeHost.NativeObject.Alloc(new IUnityProEventLogger()), ICetControlFrameIONamingHandler.Create(host),
                IFrameModification.Create(host), host);
            if (File.Exists(project))
            {
                dtm.Controller.LoadFromXml(File.ReadAllText(project));
                output.WriteLine("loaded " + project);
            }
            return (dtm, host, project, settings);
        }

        /// <summary>Writes the DTM's data set to the project file when the DTM is dirty.</summary>
        private static void Save(DeviceModel dtm, string project, TextWriter output)
        {
            if (dtm.Controller.IsDirty())
            {
                File.WriteAllText(project, dtm.Controller.WriteToXml());
                dtm.Controller.ResetDirtyFlag();
                output.WriteLine("saved " + project);
            }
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
