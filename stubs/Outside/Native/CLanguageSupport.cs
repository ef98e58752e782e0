// Stand-in for the native DTM's language support (C++ CLanguageSupport, not in the first commit):
// asks the host's managed worker for the NLS text of a key.
using System;
using NativeHost;

public unsafe struct CLanguageSupport
{
    private IntPtr _host;

    public static CLanguageSupport* Create(ILanguageSupportHost host) =>
        NativeObject.Alloc(new CLanguageSupport { _host = NativeObject.Handle(host) });

    /// <summary>
    /// The caller owns the returned string.
    /// </summary>
    public _bstr_t GetNlsString(_bstr_t nlsKey)
    {
        return new _bstr_t(NativeObject.Host<ILanguageSupportHost>(_host).GetNlsString(new string((char*)nlsKey)));
    }
}

namespace NativeHost
{
    public interface ILanguageSupportHost
    {
        string GetNlsString(string nlsKey);
    }
}
