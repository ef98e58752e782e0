/*
 * Looks up text by key through a native CLanguageSupport object. GetNlsString wraps the key in a
 * _bstr_t and converts the native result into a managed string.
 */
using System;

namespace TORBEVEXInterop
{
//------------------------------------------------
public class LanguageSupportProxy : TORBEVEX.Interop.Interfaces.ILanguageSupport, IDisposable
{
private unsafe CLanguageSupport* m_pLanguageSupport;

//------------------------------------------------
public unsafe LanguageSupportProxy(CLanguageSupport* pLanguageSupport)
{
m_pLanguageSupport = pLanguageSupport;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe string GetNlsString(string nlsKey)
{
    using (_bstr_t bstrNlsKey = new _bstr_t(nlsKey))
    {
        // The result is converted inside the using block, while the key's wrapper is not yet
        // disposed.
        return InteropConverter.FromOwnedBstrToSystemString(m_pLanguageSupport->GetNlsString(bstrNlsKey));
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
