/*
 * Feeds EtherNetIP bus data into a native IEtherNetIPBusInformationStub. Connections, assembly
 * member definitions and the device identity are converted from managed FDT types into native
 * structs on the stack and passed by pointer. The string holders in those structs are disposed in
 * finally blocks after each native call. The two Clear methods forward with no arguments.
 */
using System;
using Fdt.Dtm.Cip.EtherNetIP;
using TORBEVEX.CipDatatypes;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class EipBusInformationProxy : TORBEVEX.Interop.Interfaces.IEipBusInformation, IDisposable
{
private unsafe IEtherNetIPBusInformationStub* m_pEipBusInformationStub;
//------------------------------------------------
public unsafe EipBusInformationProxy(IEtherNetIPBusInformationStub* pEipBusInformationStub)
{
m_pEipBusInformationStub = pEipBusInformationStub;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe void ClearConnections()
{
    m_pEipBusInformationStub->ClearConnections();
}

//------------------------------------------------
public unsafe void ClearAssemblyMemberDefinitions()
{
    m_pEipBusInformationStub->ClearAssemblyMemberDefinitions();
}

//------------------------------------------------
/// <summary>
/// Passes the connection's texts and its configurations, trigger and transport and both directions' parameters as
/// native structs.
/// </summary>
public unsafe void AddCurrentCipConnection(FxmCipConnection connection)
{
    // Each native struct is a stack local that an InteropConverter overload fills in place through
    // its address. No fixed statement is needed, because stack variables do not move.
    CIPSize config1Size, config2Size;
    CIPFormat config1Format, config2Format;
    TriggerAndTransport triggerAndTransport;
    Originator2TargetParameters o2tParameters;
    Target2OriginatorParameters t2oParameters;
    InteropConverter.FromFdt2ToFdt1(connection.Config1.Size, &config1Size);
    InteropConverter.FromFdt2ToFdt1(connection.Config1.Format, &config1Format);
    InteropConverter.FromFdt2ToFdt1(connection.Config2.Size, &config2Size);
    InteropConverter.FromFdt2ToFdt1(connection.Config2.Format, &config2Format);
    InteropConverter.FromFdt2ToFdt1(connection.TriggerAndTransportMask, &triggerAndTransport);
    InteropConverter.FromFdt2ToFdt1(connection.O2TConnectionParameters, &o2tParameters);
    InteropConverter.FromFdt2ToFdt1(connection.T2OConnectionParameters, &t2oParameters);
    try
    {
        // The four texts share one using statement, so they are disposed right after the native
        // call and before the finally block disposes the structs.
        using (_bstr_t connectionId = new _bstr_t(connection.ConnectionId), connectionName = new _bstr_t(connection.ConnectionNameString),
            helpString = new _bstr_t(connection.HelpString), connectionPath = new _bstr_t(connection.ConnectionPath))
        {
            m_pEipBusInformationStub->AddCurrentCipConnection(connectionId, connectionName, helpString, connectionPath,
                &config1Size, &config1Format, &config2Size, &config2Format, &triggerAndTransport, &o2tParameters, &t2oParameters);
        }
    }
    finally
    {
        // Every struct that holds a _bstr_t is disposed here, whether the native call returns or
        // throws. TriggerAndTransport holds only bytes and a bool and has no Dispose.
        config1Size.Dispose();
        config1Format.Dispose();
        config2Size.Dispose();
        config2Format.Dispose();
        o2tParameters.Dispose();
        t2oParameters.Dispose();
    }
}

//------------------------------------------------
public unsafe void AddAssemblyMemberDefinition(FxmAssemblyMemberDefinition definition)
{
    AssemblyMemberDefinition memberDefinition;
    InteropConverter.FromFdt2ToFdt1(definition, &memberDefinition);
    // The Identifier, Tag and Comment holders of the struct are disposed in the finally block
    // after the native call, whether it succeeds or throws.
    try
    {
        m_pEipBusInformationStub->AddAssemblyMemberDefinition(&memberDefinition);
    }
    finally
    {
        memberDefinition.Dispose();
    }
}

//------------------------------------------------
public unsafe void SetDeviceIdentity(EtherNetIPDeviceScanInfo identity)
{
    CIPDeviceIdentity deviceIdentity;
    InteropConverter.FromFdt2ToFdt1(identity, &deviceIdentity);
    try
    {
        // The IP address is not a field of CIPDeviceIdentity, so it is taken from the node address
        // of the scan info and passed as a separate _bstr_t argument.
        using (_bstr_t ipAddress = new _bstr_t(identity.NodeAddress.IpAddress))
        {
            m_pEipBusInformationStub->SetDeviceIdentity(&deviceIdentity, ipAddress);
        }
    }
    finally
    {
        deviceIdentity.Dispose();
    }
}

protected virtual void Dispose(bool disposing)
{
if (disposing)
{
ReleaseResources();
}
}

public void Dispose()
{
Dispose(true);
GC.SuppressFinalize(this);
}
}
}
