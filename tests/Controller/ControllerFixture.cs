using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NativeHost;
using TORBEVEX.ConfigurationController;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.AuditTrail;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEXInterop;
using Xunit;

namespace Tests.Controller
{
    /// <summary>
    /// Starts a ConfigurationController the way the DTM object does: native stand-ins over one recording host, wrapped
    /// in the 004 proxies, with the shipped settings file.
    /// </summary>
    public static class ControllerFixture
    {
        public const string CanXml = @"<MasterSlaveConfiguration><Master id='M1' descriptor='CAN master' protocol='CANopen'>
  <MasterTopologicalInformation busName='CAN' busNumber='1' dropNumber='0' rackNumber='0' slotNumber='3'/>
  <CxmBusConfiguration baudRate='BaudRate_500'/>
  <Devices>
    <Device tag='Drive1' id='D1' descriptor='drive' vendorName='V' productName='Drive' partNumber='P1' revisionNumber='1'>
      <DeviceTopologicalInformation busNumber='1' dropNumber='2' rackNumber='0' slotNumber='0'/>
      <IOs>
        <Input><Signal tag='Speed' position='1' descriptor='speed' dataType='Unsigned16' arrayOrStringLength='0' comment='' unit=''/></Input>
        <Output><Signal tag='Setpoint' position='1' descriptor='setpoint' dataType='Integer32' arrayOrStringLength='0' comment='' unit=''/></Output>
      </IOs>
    </Device>
    <Device tag='Valve2' id='D2' descriptor='valve' vendorName='V' productName='Valve' partNumber='P2' revisionNumber='1'>
      <DeviceTopologicalInformation busNumber='1' dropNumber='3' rackNumber='0' slotNumber='0'/>
      <IOs>
        <Input><Signal tag='Position' position='1' descriptor='position' dataType='Unsigned8' arrayOrStringLength='0' comment='' unit=''/></Input>
        <Output><Signal tag='Command' position='1' descriptor='command' dataType='Unsigned8' arrayOrStringLength='0' comment='' unit=''/></Output>
      </IOs>
    </Device>
  </Devices>
</Master></MasterSlaveConfiguration>";

        public static unsafe ConfigurationController Start(RecordingHost host)
        {
            // ChannelAdministrationProxy is internal; Mono passes the native pointer as an IntPtr.
            var channels = typeof(UserDialogProxy).Assembly.GetType("ChannelAdministrationProxy").GetConstructors()[0]
                .Invoke(new object[] { (IntPtr)IChannelAdministrationStub.Create(host) });
            var controller = new ConfigurationController();
            controller.Initialize(new LanguageSupportProxy(CLanguageSupport.Create(host)), new LoggerProxy(CLogger.Create(host)),
                new UpdateUiServiceProxy(IUpdateUiService.Create(host)), new UserDialogProxy(IUserDialogStub.Create(host)),
                new DtmInfoProxy(IDtmInfoService.Create(host)), (IChannelAdministration)channels,
                new DtmNotificationProxy(IDtmNotificationStub.Create(host)), new EipBusInformationProxy(IEtherNetIPBusInformationStub.Create(host)),
                new CetControlIoNamingProxy(ICetControlFrameIONamingHandler.Create(host)),
                new CetControlFrameModificationProxy(IFrameModification.Create(host)),
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TORBEVEX.DtmSettings.ini"),
                new AuditTrailHandler(new AuditTrailProxy(IAuditTrailStub.Create(host))),
                new UnityEventLoggerProxy(NativeObject.Alloc<IUnityProEventLogger>()));
            Assert.DoesNotContain(host.Log, line => line.StartsWith("Error"));
            return controller;
        }

        public static unsafe IDtmNotification Notification(RecordingHost host) => new DtmNotificationProxy(IDtmNotificationStub.Create(host));
    }

    /// <summary>
    /// The host worker behind every native stand-in: records what the DTM tells the host, answers dialogs with their
    /// default button, accepts modifications, names texts "##key" and applies IEC 61131-3 identifier rules.
    /// </summary>
    public class RecordingHost : ILanguageSupportHost, ILoggerHost, IUpdateUiHost, IUserDialogHost, IDtmInfoHost,
        IChannelAdministrationHost, IDtmNotificationHost, IEipBusInformationHost, IIoNamingHost, IFrameModificationHost, IAuditTrailHost
    {
        private static readonly Regex Identifier = new Regex("^(?!.*__)[A-Za-z_][A-Za-z0-9_]*(?<!_)$");

        public readonly List<string> Log = new List<string>();
        public readonly List<string> Errors = new List<string>();
        public readonly List<string> Dialogs = new List<string>();
        public readonly Dictionary<string, string> Channels = new Dictionary<string, string>();
        public readonly List<string> Connections = new List<string>();
        public readonly List<string> Modifications = new List<string>();
        public readonly List<string> AuditRecords = new List<string>();

        public string GetNlsString(string nlsKey) => "##" + nlsKey;

        public void LogMessage(int level, string className, string methodName, string message, string details) =>
            Log.Add((LoggerLevel)level + " " + className + "." + methodName + ": " + message + " " + details);

        public void OnUpdateUi(int reason, string details)
        {
        }

        public int ShowDialog(int icon, string title, string message, int buttons, int defaultButton)
        {
            Dialogs.Add(message);
            return (DialogButton)buttons == DialogButton.OK ? (int)ResultButton.OK
                : (DefaultButton)defaultButton == DefaultButton.Button1 ? (int)ResultButton.Yes : (int)ResultButton.No;
        }

        public string GetDtmInfo() => FxmXmlSerializer.Serialize(new DtmInfo { UserLevel = "PlanningEngineer" });

        public void RemoveAllProcessChannels() => Channels.Clear();

        public void CreateProcessChannel(string channelId, string channelParameterXml) => Channels[channelId] = channelParameterXml;

        public void SignalError(string message) => Errors.Add(message);

        public void SignalSaveRequestToPersistenceManager(bool saveRequired)
        {
        }

        public void ClearConnections() => Connections.Clear();

        public void ClearAssemblyMemberDefinitions()
        {
        }

        public void AddCurrentCipConnection(string connectionId, string connectionName, string helpString, string connectionPath,
            IntPtr config1Size, IntPtr config1Format, IntPtr config2Size, IntPtr config2Format, IntPtr triggerAndTransport,
            IntPtr o2tParameters, IntPtr t2oParameters) => Connections.Add(connectionId);

        public void AddAssemblyMemberDefinition(IntPtr definition)
        {
        }

        public void SetDeviceIdentity(IntPtr deviceIdentity, string ipAddress)
        {
        }

        public bool IsValidVariableName(string name) => Identifier.IsMatch(name);

        public bool IsValidSubFieldName(string name) => Identifier.IsMatch(name);

        public string CreateValidSubFieldName(string name)
        {
            var repaired = Regex.Replace(Regex.Replace(name, "[^A-Za-z0-9_]", "_"), "_+", "_").Trim('_');
            repaired = repaired.Length > 0 && char.IsDigit(repaired[0]) ? "_" + repaired : repaired;
            return Identifier.IsMatch(repaired) ? repaired : "";
        }

        public bool ValidateModification(string modificationNotificationXml) => true;

        public bool ApplyModification(string modificationNotificationXml)
        {
            Modifications.Add(modificationNotificationXml);
            return true;
        }

        public void RecordVariableChange(string name, string oldValue, string newValue) => AuditRecords.Add(name + ": " + oldValue + " -> " + newValue);
    }
}
