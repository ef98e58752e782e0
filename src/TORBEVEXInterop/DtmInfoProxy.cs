/*
 * Fetches DTM information text from a native IDtmInfoService and returns it as a managed string.
 * The pointer is kept from construction on and is not released on dispose.
 */
using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class DtmInfoProxy : TORBEVEX.Interop.Interfaces.IDtmInfoProvider, IDisposable
{
private unsafe IDtmInfoService* m_dtmInfoService;
//------------------------------------------------
public unsafe DtmInfoProxy(IDtmInfoService* dtmInfoService)
{
m_dtmInfoService = dtmInfoService;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe string GetDtmInfo()
{
    // The call takes no argument, so no _bstr_t wrapper is needed; only the result is converted.
    return InteropConverter.FromOwnedBstrToSystemString(m_dtmInfoService->GetDtmInfo());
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
