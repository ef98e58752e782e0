using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class CetControlIoNamingProxy : TORBEVEX.Interop.Interfaces.ICetControlIoNamingHandler, IDisposable
{
/// <summary>
/// The native naming handler is borrowed; the caller keeps it alive for the lifetime of this proxy.
/// </summary>
private unsafe ICetControlFrameIONamingHandler* m_ioNamingHandler;

//------------------------------------------------
public unsafe CetControlIoNamingProxy(ICetControlFrameIONamingHandler* ioNamingHandler)
{
m_ioNamingHandler = ioNamingHandler;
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
