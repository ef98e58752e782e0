namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// Extra inputs of the PRM generator: signature and CCOTF counters, fallback strategy, operation (starting) mode and the check switches.
    /// </summary>
    public class PrmGeneratorExtendParameter
    {
        public ushort AssemblyIoSignature { get; set; }

        public uint CcotfCounter { get; set; }

        public byte FallbackStrategy { get; set; }

        public byte OperationMode { get; set; }

        public bool HsbyStateCheck { get; set; }

        public bool CcotfCounterCheck { get; set; }

        public bool EnableSignatureCheck { get; set; }
    }
}
