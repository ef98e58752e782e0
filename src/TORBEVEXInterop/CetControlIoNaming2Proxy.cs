/*
 * Holds a native ICetControlFrameIONaming2Handler pointer behind the managed
 * ICetControlIoNaming2Handler interface. No method here calls through it, and disposing leaves the
 * pointer as it was.
 */
using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class CetControlIoNaming2Proxy : TORBEVEX.Interop.Interfaces.ICetControlIoNaming2Handler, IDisposable
{
private unsafe ICetControlFrameIONaming2Handler* m_ioNaming2Handler;

//------------------------------------------------
public unsafe CetControlIoNaming2Proxy(ICetControlFrameIONaming2Handler* ioNaming2Handler)
{
m_ioNaming2Handler = ioNaming2Handler;
}

/// <summary>
/// Has an empty body, so Dispose(true) has no effect on native state.
/// </summary>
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
