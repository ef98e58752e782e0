using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class EipBusInformationProxy : TORBEVEX.Interop.Interfaces.IEipBusInformation, IDisposable
{
/// <summary>
/// Stores the native bus information stub without taking ownership of it.
/// </summary>
private unsafe IEtherNetIPBusInformationStub* m_pEipBusInformationStub;
//------------------------------------------------
public unsafe EipBusInformationProxy(IEtherNetIPBusInformationStub* pEipBusInformationStub)
{
m_pEipBusInformationStub = pEipBusInformationStub;
}

private void ReleaseResources()
{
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
