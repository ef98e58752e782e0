using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class UpdateUiServiceProxy : TORBEVEX.Interop.Interfaces.IUiUpdateService, IDisposable
{
/// <summary>
/// The native update service is borrowed and is not freed by this proxy.
/// </summary>
private unsafe IUpdateUiService* m_updateUiService;

//------------------------------------------------
public unsafe UpdateUiServiceProxy(IUpdateUiService* updateUiService)
{
m_updateUiService = updateUiService;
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
