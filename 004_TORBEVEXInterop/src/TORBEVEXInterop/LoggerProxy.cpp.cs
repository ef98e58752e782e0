using System;

namespace TORBEVEXInterop
{
//---------------------------------------------------------------------------
public class LoggerProxy : TORBEVEX.Interop.Interfaces.ILogger, IDisposable
{
/// <summary>
/// The native logger is borrowed; this proxy never deletes it.
/// </summary>
private unsafe CLogger* m_pLogger;

//------------------------------------------------
public unsafe LoggerProxy(CLogger* pLogger)
{
m_pLogger = pLogger;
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
