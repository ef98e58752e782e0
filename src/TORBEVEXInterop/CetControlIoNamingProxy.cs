/*
 * Passes name checks and name creation from managed callers to a native
 * ICetControlFrameIONamingHandler. Each method wraps the given name in a _bstr_t that lives only
 * for the native call. The two checks return the native bool, and CreateValidSubFieldName turns
 * the returned native string into a managed one.
 */
using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class CetControlIoNamingProxy : TORBEVEX.Interop.Interfaces.ICetControlIoNamingHandler, IDisposable
{
private unsafe ICetControlFrameIONamingHandler* m_ioNamingHandler;

//------------------------------------------------
public unsafe CetControlIoNamingProxy(ICetControlFrameIONamingHandler* ioNamingHandler)
{
m_ioNamingHandler = ioNamingHandler;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe bool IsValidVariableName(string name)
{
    using (_bstr_t bstrName = new _bstr_t(name))
    {
        return m_ioNamingHandler->IsValidVariableName(bstrName);
    }
}

//------------------------------------------------
public unsafe bool IsValidSubFieldName(string name)
{
    using (_bstr_t bstrName = new _bstr_t(name))
    {
        return m_ioNamingHandler->IsValidSubFieldName(bstrName);
    }
}

//------------------------------------------------
public unsafe string CreateValidSubFieldName(string name)
{
    using (_bstr_t bstrName = new _bstr_t(name))
    {
        // The native result goes through FromOwnedBstrToSystemString rather than
        // FromBstrToSystemString. The conversion runs while the argument's wrapper is still inside
        // the using block.
        return InteropConverter.FromOwnedBstrToSystemString(m_ioNamingHandler->CreateValidSubFieldName(bstrName));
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
