namespace TORBEVEX.Interop.Interfaces
{
    using Fdt.Dtm.Cip.EtherNetIP;
    using TORBEVEX.CipDatatypes;

    /// <summary>
    /// The EtherNet/IP bus information of the frame: the module's identity, its CIP connections and assembly members.
    /// </summary>
    public interface IEipBusInformation
    {
        void ClearConnections();

        void ClearAssemblyMemberDefinitions();

        void AddCurrentCipConnection(FxmCipConnection connection);

        void AddAssemblyMemberDefinition(FxmAssemblyMemberDefinition definition);

        void SetDeviceIdentity(EtherNetIPDeviceScanInfo identity);
    }
}
