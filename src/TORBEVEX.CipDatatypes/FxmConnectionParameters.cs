using Fdt.Dtm.Network.Cip.ConnectionParams;

namespace TORBEVEX.CipDatatypes
{
    /// <summary>
    /// The parameters of one direction (O→T or T→O) of a CIP connection; Rpi in µs.
    /// </summary>
    public class FxmConnectionParameters
    {
        public bool FixedSizeSupported { get; set; }

        public bool VariableSizeSupported { get; set; }

        public RealTimeTransferFormat SupportedRealTimeTransferFormat { get; set; }

        public ConnectionType SupportedConnectionTypes { get; set; }

        public ConnectionPriority SupportedConnectionPriorities { get; set; }

        public uint Rpi { get; set; }

        public FxmCipSize Size { get; set; }

        public FxmCipFormat Format { get; set; }
    }
}
