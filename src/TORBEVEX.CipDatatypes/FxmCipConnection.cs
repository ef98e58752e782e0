/*
 * A connection carries its two assemblies, naming and path strings, two size/format configurations
 * and one parameter set per direction, with the trigger mask type taken from the FDT CIP
 * connection-parameter namespace. It only holds data, and either assembly may be null, so readers
 * must check before use.
 */
using Fdt.Dtm.Network.Cip.ConnectionParams;

namespace TORBEVEX.CipDatatypes
{
    /// <summary>
    /// One exclusive-owner class 1 connection: its input and output assemblies (either may be null) and its settings.
    /// </summary>
    public class FxmCipConnection
    {
        public FxmAssembly InputAssembly { get; set; }

        public FxmAssembly OutputAssembly { get; set; }

        public string Task { get; set; }

        public uint Index { get; set; }

        public string ConnectionId { get; set; }

        public string ConnectionNameString { get; set; }

        public string HelpString { get; set; }

        public string ConnectionPath { get; set; }

        public FxmConnectionConfiguration Config1 { get; set; }

        public FxmConnectionConfiguration Config2 { get; set; }

        public TriggerAndTransportMask TriggerAndTransportMask { get; set; }

        /// <summary>
        /// Originator-to-target direction; the next property is the reverse.
        /// </summary>
        public FxmConnectionParameters O2TConnectionParameters { get; set; }

        public FxmConnectionParameters T2OConnectionParameters { get; set; }
    }
}
