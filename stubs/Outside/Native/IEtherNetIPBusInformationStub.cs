// Stand-in for the native DTM's EtherNet/IP bus information store (C++ IEtherNetIPBusInformationStub, not in the first
// commit): the host's managed worker keeps the module's identity, connections and assembly members. The native data
// structs (CIPDeviceIdentity, CIPSize, CIPFormat, TriggerAndTransport, Originator2TargetParameters,
// Target2OriginatorParameters, AssemblyMemberDefinition) are declared by the product, so they pass here as pointers;
// they are valid during the call only.
using System;
using NativeHost;

public unsafe struct IEtherNetIPBusInformationStub
{
    private IntPtr _host;

    public static IEtherNetIPBusInformationStub* Create(IEipBusInformationHost host) =>
        NativeObject.Alloc(new IEtherNetIPBusInformationStub { _host = NativeObject.Handle(host) });

    public void ClearConnections()
    {
        NativeObject.Host<IEipBusInformationHost>(_host).ClearConnections();
    }

    public void ClearAssemblyMemberDefinitions()
    {
        NativeObject.Host<IEipBusInformationHost>(_host).ClearAssemblyMemberDefinitions();
    }

    public void AddCurrentCipConnection(_bstr_t connectionId, _bstr_t connectionName, _bstr_t helpString, _bstr_t connectionPath,
        void* config1Size, void* config1Format, void* config2Size, void* config2Format, void* triggerAndTransport,
        void* o2tParameters, void* t2oParameters)
    {
        NativeObject.Host<IEipBusInformationHost>(_host).AddCurrentCipConnection(new string((char*)connectionId),
            new string((char*)connectionName), new string((char*)helpString), new string((char*)connectionPath),
            (IntPtr)config1Size, (IntPtr)config1Format, (IntPtr)config2Size, (IntPtr)config2Format, (IntPtr)triggerAndTransport,
            (IntPtr)o2tParameters, (IntPtr)t2oParameters);
    }

    public void AddAssemblyMemberDefinition(void* definition)
    {
        NativeObject.Host<IEipBusInformationHost>(_host).AddAssemblyMemberDefinition((IntPtr)definition);
    }

    public void SetDeviceIdentity(void* deviceIdentity, _bstr_t ipAddress)
    {
        NativeObject.Host<IEipBusInformationHost>(_host).SetDeviceIdentity((IntPtr)deviceIdentity, new string((char*)ipAddress));
    }
}

namespace NativeHost
{
    /// <summary>
    /// The host's worker behind IEtherNetIPBusInformationStub; the IntPtr arguments point to the product's native data
    /// structs named like the parameters and are valid during the call only.
    /// </summary>
    public interface IEipBusInformationHost
    {
        void ClearConnections();

        void ClearAssemblyMemberDefinitions();

        void AddCurrentCipConnection(string connectionId, string connectionName, string helpString, string connectionPath,
            IntPtr config1Size, IntPtr config1Format, IntPtr config2Size, IntPtr config2Format, IntPtr triggerAndTransport,
            IntPtr o2tParameters, IntPtr t2oParameters);

        void AddAssemblyMemberDefinition(IntPtr definition);

        void SetDeviceIdentity(IntPtr deviceIdentity, string ipAddress);
    }
}
