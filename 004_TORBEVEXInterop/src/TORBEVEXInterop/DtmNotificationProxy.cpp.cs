using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class DtmNotificationProxy : TORBEVEX.Interop.Interfaces.IDtmNotification, IDisposable
{
/// <summary>
/// Stores the native notification stub without taking ownership of it.
/// </summary>
private unsafe IDtmNotificationStub* m_pDtmNotificationStub;
//------------------------------------------------
public unsafe DtmNotificationProxy(IDtmNotificationStub* pDtmNotificationStub)
{
m_pDtmNotificationStub = pDtmNotificationStub;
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
