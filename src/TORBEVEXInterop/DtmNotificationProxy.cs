/*
 * Relays DTM notifications from managed code to a native IDtmNotificationStub. Error messages
 * travel as a _bstr_t that lives only for the call, and save requests pass their bool flag
 * directly.
 */
using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class DtmNotificationProxy : TORBEVEX.Interop.Interfaces.IDtmNotification, IDisposable
{
private unsafe IDtmNotificationStub* m_pDtmNotificationStub;
//------------------------------------------------
public unsafe DtmNotificationProxy(IDtmNotificationStub* pDtmNotificationStub)
{
m_pDtmNotificationStub = pDtmNotificationStub;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe void SignalError(string message)
{
    using (_bstr_t bstrMessage = new _bstr_t(message))
    {
        m_pDtmNotificationStub->SignalError(bstrMessage);
    }
}

//------------------------------------------------
public unsafe void SignalSaveRequestToPersistenceManager(bool saveRequired)
{
    // The managed bool is handed straight to the native method, with no conversion or wrapper.
    m_pDtmNotificationStub->SignalSaveRequestToPersistenceManager(saveRequired);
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
