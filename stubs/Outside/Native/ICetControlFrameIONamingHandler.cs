// Stand-in for the native DTM's access to the engineering frame's IO naming rules (C++ ICetControlFrameIONamingHandler,
// not in the first commit): the host's managed worker applies the rules.
using System;
using NativeHost;

public unsafe struct ICetControlFrameIONamingHandler
{
    private IntPtr _host;

    public static ICetControlFrameIONamingHandler* Create(IIoNamingHost host) =>
        NativeObject.Alloc(new ICetControlFrameIONamingHandler { _host = NativeObject.Handle(host) });

    public bool IsValidVariableName(_bstr_t name)
    {
        return NativeObject.Host<IIoNamingHost>(_host).IsValidVariableName(new string((char*)name));
    }

    public bool IsValidSubFieldName(_bstr_t name)
    {
        return NativeObject.Host<IIoNamingHost>(_host).IsValidSubFieldName(new string((char*)name));
    }

    /// <summary>
    /// The caller owns the returned string.
    /// </summary>
    public _bstr_t CreateValidSubFieldName(_bstr_t name)
    {
        return new _bstr_t(NativeObject.Host<IIoNamingHost>(_host).CreateValidSubFieldName(new string((char*)name)));
    }
}

namespace NativeHost
{
    public interface IIoNamingHost
    {
        bool IsValidVariableName(string name);

        bool IsValidSubFieldName(string name);

        string CreateValidSubFieldName(string name);
    }
}
