namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// A typed copy of the engineering frame's control parameters (Ethernet parameters and services), fed to the PRM generator.
    /// SysLogProtocol is a bit set: 1 local storage only, 2 UDP, 4 TCP, 8 TLS.
    /// </summary>
    public class CetControlParameter
    {
        public string DeviceName { get; set; }

        public bool RstpEnabled { get; set; }

        public uint BridgePriority { get; set; }

        public bool QosEnable { get; set; }

        public bool PrpEnable { get; set; }

        public bool RedundantOwner { get; set; }

        public bool CcotfEnabled { get; set; }

        public uint MasterMode { get; set; }

        public byte CpuStateBehavior { get; set; }

        public string ConnectionSignature { get; set; }

        public string DefaultIpAddressForPrimaryNtpServer { get; set; }

        public string RackId { get; set; }

        public uint SlotNumber { get; set; }

        public QosPriority QoSPriorityForInput { get; set; }

        public QosPriority QoSPriorityForOutput { get; set; }

        public string SysLogAddress { get; set; }

        public ushort SysLogPortNumber { get; set; }

        public byte SysLogProtocol { get; set; }

        public string SysLogEnabled { get; set; }

        public string FirmwareSaltPwd { get; set; }
    }
}
