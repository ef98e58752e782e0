// Stand-in for the FDT Group's CIP connection-parameter datatypes (Fdt.Datatypes.Cip.dll), which can't be had here:
// only the members the DTM uses.
using System;

namespace Fdt.Dtm.Network.Cip.ConnectionParams
{
    [Flags]
    public enum ConnectionPriority
    {
        EthernetIp_RealTime = 1,
        EthernetIp_CipTransport = 2,
        EthernetIp_NetworkTransport = 4
    }

    public enum RealTimeTransferFormat
    {
        NotSupported,
        MulticastSend
    }

    public enum ConnectionType
    {
        PointToPoint = 1
    }

    public enum ProductionTrigger
    {
        Cyclic,
        ApplicationObject
    }

    public class TriggerAndTransportMask
    {
        public enum TransportClass
        {
            TransportClass1 = 1
        }

        public enum ApplicationType
        {
            IOConnection
        }

        public TransportClass SupportedTransportClasses { get; set; }

        public ProductionTrigger SupportedProductionTrigger { get; set; }

        public bool IsServer { get; set; }

        public ApplicationType SupportedApplicationType { get; set; }
    }
}
