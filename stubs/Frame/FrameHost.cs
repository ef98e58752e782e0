// Part of the stand-in for the engineering frame: the frame's services behind the native service stand-ins, and the CET
// frame the DTM's window registers with. Each one prints what it receives; notifications, audit-trail records, channels,
// bus information and the registered window are also kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Jigfdt.Fdt100;
using NativeHost;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEXInterop;
using ZallanexElectric.Cet.FrameDtm;
using ZallanexInterface;

namespace Frame
{
    public unsafe class FrameHost : ILoggerHost, ILanguageSupportHost, IDtmInfoHost, IUserDialogHost, IDtmNotificationHost,
        IAuditTrailHost, IChannelAdministrationHost, IEipBusInformationHost, IIoNamingHost, IFrameModificationHost, IFdtContainer,
        ICetFrame
    {
        /// <summary>The id the frame sends its CET events under.</summary>
        private const string CetSourceId = "Frame";

        private static readonly Regex Identifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        private readonly TextWriter _output;
        private readonly string _userLevel;

        public FrameHost(TextWriter output, string userLevel)
        {
            _output = output;
            _userLevel = userLevel;
        }

        public List<string> Notifications { get; } = new List<string>();

        public List<string> AuditTrail { get; } = new List<string>();

        /// <summary>The process channels by id (channel parameter XML).</summary>
        public Dictionary<string, string> Channels { get; } = new Dictionary<string, string>();

        public List<string> Connections { get; } = new List<string>();

        public List<string> AssemblyMembers { get; } = new List<string>();

        public string DeviceIdentity { get; private set; }

        /// <summary>Answers message boxes (title, message, buttons, default button); null: the default button is pressed.</summary>
        public Func<string, string, DialogButton, DefaultButton, ResultButton> Answer { get; set; }

        /// <summary>Closes the window the DTM asks to close; null when no window is open.</summary>
        public Action CloseWindow { get; set; }

        /// <summary>The CET events ("ID=VALUE") the frame sends the registered window once it is shown.</summary>
        public List<string> CetEvents { get; } = new List<string>();

        /// <summary>The DTM window registered with the CET frame; null until one registers.</summary>
        public ICetDtmActiveX CetWindow { get; private set; }

        public void LogMessage(int level, string className, string methodName, string message, string details)
        {
            _output.WriteLine($"log {(LoggerLevel)level} {className}.{methodName}: {message} {details?.Split('\n')[0].Trim()}".TrimEnd());
        }

        /// <summary>The frame has no NLS texts of this DTM: "##" + key, which the DTM reads as "no text".</summary>
        public string GetNlsString(string nlsKey) => "##" + nlsKey;

        public string GetDtmInfo()
        {
            return FxmXmlSerializer.Serialize(new DtmInfo
            {
                UserLevel = _userLevel, IsPrivateDialogEnabled = true, IsPrivateDialogEnabledSpecified = true
            });
        }

        /// <summary>Without <see cref="Answer"/> (a verb run) the dialog's default button is pressed.</summary>
        public int ShowDialog(int icon, string title, string message, int buttons, int defaultButton)
        {
            var answer = Answer != null ? Answer(title, message, (DialogButton)buttons, (DefaultButton)defaultButton)
                : (DialogButton)buttons == DialogButton.OK ? ResultButton.OK
                : (DefaultButton)defaultButton == DefaultButton.Button1 ? ResultButton.Yes : ResultButton.No;
            _output.WriteLine($"dialog {(IconType)icon} \"{title}\": {message} -> {answer}");
            return (int)answer;
        }

        public void SignalError(string message) => Notify("error: " + message);

        public void SignalSaveRequestToPersistenceManager(bool saveRequired) => Notify("save request: " + saveRequired);

        public void RecordVariableChange(string name, string oldValue, string newValue)
        {
            AuditTrail.Add($"{name}: {oldValue} -> {newValue}");
            _output.WriteLine("audit trail " + AuditTrail.Last());
        }

        public void RemoveAllProcessChannels()
        {
            Channels.Clear();
            _output.WriteLine("channels removed");
        }

        public void CreateProcessChannel(string channelId, string channelParameterXml)
        {
            Channels[channelId] = channelParameterXml;
            var channel = XElement.Parse(channelParameterXml).Descendants().First(e => e.Name.LocalName == "FDTChannel");
            _output.WriteLine($"channel {channelId}: {Attribute(channel, "signalType")}, assembly size {Attribute(channel, "assemblySize")}, " +
                $"{channel.Descendants().Count(e => e.Name.LocalName == "AssemblyMember")} members");
        }

        public void ClearConnections()
        {
            Connections.Clear();
            _output.WriteLine("bus connections cleared");
        }

        public void ClearAssemblyMemberDefinitions()
        {
            AssemblyMembers.Clear();
            _output.WriteLine("bus assembly members cleared");
        }

        public void AddCurrentCipConnection(string connectionId, string connectionName, string helpString, string connectionPath,
            IntPtr config1Size, IntPtr config1Format, IntPtr config2Size, IntPtr config2Format, IntPtr triggerAndTransport,
            IntPtr o2tParameters, IntPtr t2oParameters)
        {
            var o2t = (Originator2TargetParameters*)o2tParameters;
            var t2o = (Target2OriginatorParameters*)t2oParameters;
            Connections.Add($"{connectionId} \"{connectionName}\" path {connectionPath} O2T RPI {o2t->Rpi} size {o2t->Size.Constant} " +
                $"format {InteropConverter.FromFdt1ToFdt2(&o2t->Format).IdReference}, T2O RPI {t2o->Rpi} size {t2o->Size.Constant} " +
                $"format {InteropConverter.FromFdt1ToFdt2(&t2o->Format).IdReference}");
            _output.WriteLine("bus connection " + Connections.Last());
        }

        public void AddAssemblyMemberDefinition(IntPtr definition)
        {
            var member = (AssemblyMemberDefinition*)definition;
            AssemblyMembers.Add($"{InteropConverter.FromBstrToSystemString(&member->Identifier)} tag " +
                $"{InteropConverter.FromBstrToSystemString(&member->Tag)} type {member->DataType} bits {member->BitLength}");
            _output.WriteLine("bus assembly member " + AssemblyMembers.Last());
        }

        public void SetDeviceIdentity(IntPtr deviceIdentity, string ipAddress)
        {
            var identity = (CIPDeviceIdentity*)deviceIdentity;
            DeviceIdentity = $"vendor {identity->VendorId} type {identity->DeviceType} product {identity->ProductCode} " +
                $"\"{InteropConverter.FromBstrToSystemString(&identity->ProductName)}\" rev {identity->MajorRevision}.{identity->MinorRevision} ip {ipAddress}";
            _output.WriteLine("bus device identity " + DeviceIdentity);
        }

        /// <summary>IEC 61131-3 identifier: letter or '_' first, then letters, digits and single '_', not ending in '_'.</summary>
        public bool IsValidVariableName(string name)
        {
            return name != null && Identifier.IsMatch(name) && !name.Contains("__") && !name.EndsWith("_");
        }

        public bool IsValidSubFieldName(string name) => IsValidVariableName(name);

        /// <summary>Other characters become '_', runs of '_' one, a leading digit gets '_' before it; "" if nothing is left.</summary>
        public string CreateValidSubFieldName(string name)
        {
            var valid = Regex.Replace(Regex.Replace(name ?? string.Empty, "[^A-Za-z0-9_]", "_"), "_+", "_").TrimEnd('_');
            valid = valid.Length > 0 && char.IsDigit(valid[0]) ? "_" + valid : valid;
            return valid.Trim('_').Length == 0 ? string.Empty : valid;
        }

        public bool ValidateModification(string modificationNotificationXml) => Modification("validated", modificationNotificationXml);

        public bool ApplyModification(string modificationNotificationXml) => Modification("applied", modificationNotificationXml);

        public bool CloseActiveXControlRequest(string invokeId)
        {
            _output.WriteLine("close request for window " + invokeId);
            CloseWindow?.Invoke();
            return CloseWindow != null;
        }

        public void ShowHelp(uint helpContextId)
        {
            _output.WriteLine("help topic " + helpContextId);
        }

        /// <summary>Keeps the window as the CET window; the frame uses the window's own ProgId and has no presenter.</summary>
        public void GetActiveXPresenter(string dtmId, string kind, object activeX, out string correctedProgId,
            out ICetFrameActiveXPresenter presenter)
        {
            CetWindow = activeX as ICetDtmActiveX;
            correctedProgId = FrameWindow.ControlProgId;
            presenter = null;
            _output.WriteLine($"CET window registered for DTM \"{dtmId}\" (kind {kind})");
        }

        /// <summary>Sends the registered window each of <see cref="CetEvents"/> and prints its answer (0 = handled).</summary>
        public void SendCetEvents()
        {
            foreach (string cetEvent in CetEvents)
            {
                string[] idAndValue = cetEvent.Split(new[] { '=' }, 2);
                _output.WriteLine($"CET event {cetEvent}: {CetWindow.Event(CetSourceId, idAndValue[0], idAndValue.Length > 1 ? idAndValue[1] : null)}");
            }
        }

        /// <summary>Reads and prints the registered window's IsDirty property.</summary>
        public void ReadCetDirtyState()
        {
            CetWindow.GetProperty("IsDirty", out string dirty);
            _output.WriteLine("CET property IsDirty: " + dirty);
        }

        private void Notify(string notification)
        {
            Notifications.Add(notification);
            _output.WriteLine("notification " + notification);
        }

        /// <summary>Prints the notice's system tag, its flags that are set and its process image sizes; accepts it.</summary>
        private bool Modification(string action, string xml)
        {
            var notice = XElement.Parse(xml).Descendants().ToList();
            var flags = notice.Where(e => Attribute(e, "value") == "true").Select(e => e.Name.LocalName);
            var images = notice.Where(e => e.Name.LocalName == "ProcessImage").Select(e => Attribute(e, "name") + "=" + Attribute(e, "size"));
            _output.WriteLine($"modification {action} (dtmId \"{Attribute(notice[0], "dtmId")}\"): {string.Join(" ", flags.Concat(images))}");
            return true;
        }

        private static string Attribute(XElement element, string localName)
        {
            return element.Attributes().FirstOrDefault(a => a.Name.LocalName == localName)?.Value;
        }
    }
}
