/*
 * Forwards log entries from the managed ILogger interface to a native CLogger. The level becomes
 * an int and the four texts become _bstr_t wrappers, which are disposed once the native call ends.
 */
using System;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEXInterop
{
//---------------------------------------------------------------------------
public class LoggerProxy : TORBEVEX.Interop.Interfaces.ILogger, IDisposable
{
private unsafe CLogger* m_pLogger;

//------------------------------------------------
public unsafe LoggerProxy(CLogger* pLogger)
{
m_pLogger = pLogger;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe void LogMessage(LoggerLevel level, string className, string methodName, string message, string details)
{
    using (_bstr_t bstrClassName = new _bstr_t(className), bstrMethodName = new _bstr_t(methodName),
        bstrMessage = new _bstr_t(message), bstrDetails = new _bstr_t(details))
    {
        // The level is passed as its numeric enum value, so the native side has to use the same
        // numbering as LoggerLevel.
        m_pLogger->LogMessage((int)level, bstrClassName, bstrMethodName, bstrMessage, bstrDetails);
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
