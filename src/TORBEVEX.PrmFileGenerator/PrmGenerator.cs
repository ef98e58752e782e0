using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TORBEVEX.CipDatatypes;
using TORBEVEX.ConfigurationDataTypes;

namespace TORBEVEX.PrmFileGenerator
{
    /// <summary>
    /// Builds the module's binary configuration (PRM) image from a <see cref="PrmDataSource"/>.
    /// </summary>
    /// <remarks>
    /// Layout, all numbers little-endian:
    /// <list type="bullet">
    /// <item>Header, 12 bytes: u32 CRC (left 0; the caller writes there the CRC-32 of the whole image computed with
    /// these bytes still 0), u32 image size in bytes (header included), u16 format version (<see cref="FormatVersion"/>),
    /// u16 section count.</item>
    /// <item>Then each section, in id order: u16 id (<see cref="PrmSectionId"/>), u32 payload length, payload.</item>
    /// <item>Field forms: str = u16 byte count + UTF-8 bytes (null is empty); ip = 4 bytes in address order
    /// (null or empty is 0.0.0.0); bool = 1 byte, 0 or 1.</item>
    /// </list>
    /// Payloads:
    /// <list type="number">
    /// <item>ControlParameters: str DeviceName, bool RstpEnabled, u32 BridgePriority, bool QosEnable,
    /// u32 QoSPriorityForInput, u32 QoSPriorityForOutput, bool PrpEnable, bool RedundantOwner, bool CcotfEnabled,
    /// u32 MasterMode, u8 CpuStateBehavior, str ConnectionSignature, ip DefaultIpAddressForPrimaryNtpServer, str RackId,
    /// u32 SlotNumber, str SysLogEnabled, ip SysLogAddress, u16 SysLogPortNumber, u8 SysLogProtocol, str FirmwareSaltPwd.</item>
    /// <item>Task: str Name, bool IsCyclic, u16 Period, u16 WatchDog, u16 Holduptime, i32 RPI T→O, i32 RPI O→T
    /// (all in ms; an unset RPI is 0).</item>
    /// <item>Profile: i8 ActiveProfileId.</item>
    /// <item>ExtendParameters: u16 AssemblyIoSignature, u32 CcotfCounter, u8 FallbackStrategy, u8 OperationMode,
    /// bool HsbyStateCheck, bool CcotfCounterCheck, bool EnableSignatureCheck.</item>
    /// <item>Snmp: ip Manager1, ip Manager2, str Location, str Contact, bool EnableManager, str GetCommunity,
    /// str SetCommunity, str TrapCommunity, bool EnableAuthFailureTrap.</item>
    /// <item>Security: bool Ftp, Snmp, Http, Eip services, bool AccessControl (not ReadOnly), u16 address count, each
    /// address: ip Address, bool Subnet, ip SubnetMask, bool Ftp, Http, Snmp, Eip.</item>
    /// <item>Ntp: bool Enabled, ip PrimaryServer, ip SecondaryServer, u16 PollingPeriod (s).</item>
    /// <item>DtmInformation: str Id (the system tag), str Tag, str Descriptor, str Protocol.</item>
    /// <item>ProcessData: u16 connection count, each: str ConnectionId, str Task, input assembly, output assembly.
    /// An assembly is u8 present (0: nothing follows), u16 InstanceId, u16 Signature, u32 data size in bits,
    /// u16 member count, each member: u32 Position, u32 Size (bits), str Identifier.</item>
    /// <item>HeadBus: u16 BaudRate, then the decoded head-bus binary up to the end of the section.</item>
    /// </list>
    /// SNMP, security, NTP, DTM information and process data are left out when null; the head bus is left out when there
    /// is no binary. Generation fails when a value cannot be written (no IPv4 address, bad Base64) or the image reaches
    /// <see cref="MaximumImageSize"/>.
    /// </remarks>
    public class PrmGenerator
    {
        /// <summary>
        /// Version of the layout written in the header.
        /// </summary>
        public const ushort FormatVersion = 1;

        /// <summary>
        /// The image must be smaller than this many bytes (120 KiB).
        /// </summary>
        public const int MaximumImageSize = 120 * 1024;

        private const int HeaderSize = 12;

        private readonly PrmDataSource _source;

        /// <summary>
        /// The generator of the source's image; the source carries the extension parameters, so the helper is not asked.
        /// </summary>
        public PrmGenerator(PrmDataSource source, IPrmDataHelper prmDataHelper)
        {
            _source = source;
        }

        /// <summary>
        /// Builds the image. On failure returns false, a null binary and the reason in <paramref name="warningMessage"/>;
        /// on success the warning message is empty.
        /// </summary>
        public bool GenerateBinary(out byte[] binary, out string warningMessage)
        {
            binary = null;
            byte[] image;
            try
            {
                image = Build();
            }
            catch (Exception e)
            {
                warningMessage = "The PRM image could not be built: " + e.Message;
                return false;
            }

            if (image.Length >= MaximumImageSize)
            {
                warningMessage = "The PRM image has " + image.Length + " bytes; it must be less than " + MaximumImageSize + " bytes.";
                return false;
            }

            binary = image;
            warningMessage = string.Empty;
            return true;
        }

        private byte[] Build()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream, Encoding.UTF8))
            {
                writer.Write(new byte[HeaderSize]);
                ushort sectionCount = 0;

                void Section(PrmSectionId id, Action<BinaryWriter> writePayload)
                {
                    writer.Write((ushort)id);
                    long lengthPosition = stream.Position;
                    writer.Write(0u);
                    writePayload(writer);
                    long end = stream.Position;
                    stream.Position = lengthPosition;
                    writer.Write((uint)(end - lengthPosition - 4));
                    stream.Position = end;
                    sectionCount++;
                }

                Section(PrmSectionId.ControlParameters, w => WriteControlParameters(w, _source.ControlParameters));
                Section(PrmSectionId.Task, w => WriteTask(w, _source.CurrentTask));
                Section(PrmSectionId.Profile, w => w.Write(_source.ActiveProfileId));
                Section(PrmSectionId.ExtendParameters, w => WriteExtendParameters(w, _source.ExtendParameters));
                if (_source.SnmpSectionParameters != null)
                {
                    Section(PrmSectionId.Snmp, w => WriteSnmp(w, _source.SnmpSectionParameters));
                }
                if (_source.SecurityPageParameters != null)
                {
                    Section(PrmSectionId.Security, w => WriteSecurity(w, _source.SecurityPageParameters));
                }
                if (_source.NtpPageParameters != null)
                {
                    Section(PrmSectionId.Ntp, w => WriteNtp(w, _source.NtpPageParameters));
                }
                if (_source.DtmInfo != null)
                {
                    Section(PrmSectionId.DtmInformation, w => WriteDtmInformation(w, _source.DtmInfo));
                }
                if (_source.ProcessData != null)
                {
                    Section(PrmSectionId.ProcessData, w => WriteProcessData(w, _source.ProcessData));
                }
                if (!string.IsNullOrEmpty(_source.BinaryConfiguration))
                {
                    byte[] headBus = Convert.FromBase64String(_source.BinaryConfiguration);
                    Section(PrmSectionId.HeadBus, w =>
                    {
                        w.Write(_source.BaudRate);
                        w.Write(headBus);
                    });
                }

                stream.Position = 4;
                writer.Write((uint)stream.Length);
                writer.Write(FormatVersion);
                writer.Write(sectionCount);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static void WriteControlParameters(BinaryWriter w, CetControlParameter p)
        {
            WriteString(w, p.DeviceName);
            w.Write(p.RstpEnabled);
            w.Write(p.BridgePriority);
            w.Write(p.QosEnable);
            w.Write((uint)p.QoSPriorityForInput);
            w.Write((uint)p.QoSPriorityForOutput);
            w.Write(p.PrpEnable);
            w.Write(p.RedundantOwner);
            w.Write(p.CcotfEnabled);
            w.Write(p.MasterMode);
            w.Write(p.CpuStateBehavior);
            WriteString(w, p.ConnectionSignature);
            WriteIp(w, p.DefaultIpAddressForPrimaryNtpServer);
            WriteString(w, p.RackId);
            w.Write(p.SlotNumber);
            WriteString(w, p.SysLogEnabled);
            WriteIp(w, p.SysLogAddress);
            w.Write(p.SysLogPortNumber);
            w.Write(p.SysLogProtocol);
            WriteString(w, p.FirmwareSaltPwd);
        }

        private static void WriteTask(BinaryWriter w, PlcTask task)
        {
            WriteString(w, task.Name);
            w.Write(task.IsCyclic);
            w.Write(task.Period);
            w.Write(task.WatchDog);
            w.Write(task.Holduptime);
            w.Write(task.RpiT2O?.Value ?? 0);
            w.Write(task.RpiO2T?.Value ?? 0);
        }

        private static void WriteExtendParameters(BinaryWriter w, PrmGeneratorExtendParameter p)
        {
            w.Write(p.AssemblyIoSignature);
            w.Write(p.CcotfCounter);
            w.Write(p.FallbackStrategy);
            w.Write(p.OperationMode);
            w.Write(p.HsbyStateCheck);
            w.Write(p.CcotfCounterCheck);
            w.Write(p.EnableSignatureCheck);
        }

        private static void WriteSnmp(BinaryWriter w, SnmpParameters p)
        {
            WriteIp(w, p.IpAddressManager1);
            WriteIp(w, p.IpAddressManager2);
            WriteString(w, p.SysLocation);
            WriteString(w, p.SysContact);
            w.Write(p.EnableSnmpManager);
            WriteString(w, p.GetCommunityName);
            WriteString(w, p.SetCommunityName);
            WriteString(w, p.TrapCommunityName);
            w.Write(p.EnableAuthFailureTrap);
        }

        private static void WriteSecurity(BinaryWriter w, AuthedAddressesInfo p)
        {
            w.Write(p.EnableFtpService);
            w.Write(p.EnableSnmpService);
            w.Write(p.EnableHttpService);
            w.Write(p.EnableEipService);
            w.Write(!p.ReadOnly);
            w.Write((ushort)p.AuthedAddresses.Count);
            foreach (AuthedAddress address in p.AuthedAddresses)
            {
                WriteIp(w, address.IpAddress);
                w.Write(address.EnableSubnet == SubnetState.Enabled);
                WriteIp(w, address.SubnetMask);
                w.Write(address.EnableFtp);
                w.Write(address.EnableHttp);
                w.Write(address.EnableSnmp);
                w.Write(address.EnableEip);
            }
        }

        private static void WriteNtp(BinaryWriter w, NtpClientConfigurationParameters p)
        {
            w.Write(p.EnabledNtp);
            WriteIp(w, p.PrimaryServer);
            WriteIp(w, p.SecondaryServer);
            w.Write(p.PollingPeriod);
        }

        private static void WriteDtmInformation(BinaryWriter w, DtmInformation p)
        {
            WriteString(w, p.Id);
            WriteString(w, p.Tag);
            WriteString(w, p.Descriptor);
            WriteString(w, p.Protocol);
        }

        private static void WriteProcessData(BinaryWriter w, CipProcessData p)
        {
            w.Write((ushort)p.CipConnections.Count);
            foreach (FxmCipConnection connection in p.CipConnections)
            {
                WriteString(w, connection.ConnectionId);
                WriteString(w, connection.Task);
                WriteAssembly(w, connection.InputAssembly);
                WriteAssembly(w, connection.OutputAssembly);
            }
        }

        private static void WriteAssembly(BinaryWriter w, FxmAssembly assembly)
        {
            w.Write(assembly != null);
            if (assembly == null)
            {
                return;
            }

            w.Write(assembly.InstanceId);
            w.Write(assembly.Signature);
            w.Write(assembly.DataBitSize);
            w.Write((ushort)assembly.Members.Count);
            foreach (FxmAssemblyMember member in assembly.Members)
            {
                w.Write(member.Position);
                w.Write(member.Size);
                WriteString(w, member.Definition.Identifier);
            }
        }

        private static void WriteString(BinaryWriter w, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
        }

        private static void WriteIp(BinaryWriter w, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                w.Write(new byte[4]);
                return;
            }

            if (!IPAddress.TryParse(value, out IPAddress address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new FormatException("'" + value + "' is not an IPv4 address.");
            }

            w.Write(address.GetAddressBytes());
        }
    }
}
