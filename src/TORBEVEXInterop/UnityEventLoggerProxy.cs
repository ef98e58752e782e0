/*
 * Holds a native IUnityProEventLogger pointer behind the managed IUnityEventLogger interface. No
 * method here calls through it, and disposing runs only the empty ReleaseResources, leaving the
 * pointer as it was.
 */
using System;

namespace TORBEVEXInterop
{
//---------------------------------------------------------------------------
public class UnityEventLoggerProxy : TORBEVEX.Interop.Interfaces.IUnityEventLogger, IDisposable
{
private unsafe IUnityProEventLogger* m_pLogEventHandler;

//------------------------------------------------
public unsafe UnityEventLoggerProxy(IUnityProEventLogger* pLogEventHandler)
{
m_pLogEventHandler = pLogEventHandler;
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
