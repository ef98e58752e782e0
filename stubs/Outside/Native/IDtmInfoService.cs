// Stand-in for the native DTM's DTM-info service (C++ IDtmInfoService, not in the first commit): asks the host's
// managed worker for the frame's DTM-info XML.
using System;
using NativeHost;

public unsafe struct IDtmInfoService
{
    private IntPtr _host;

    public static IDtmInfoService* Create(IDtmInfoHost host) =>
        NativeObject.Alloc(new IDtmInfoService { _host = NativeObject.Handle(host) });

    /// <summary>
    /// The caller owns the returned string.
    /// </summary>
    public _bstr_t GetDtmInfo()
    {
        return new _bstr_t(NativeObject.Host<IDtmInfoHost>(_host).GetDtmInfo());
    }
}

namespace NativeHost
{
    public interface IDtmInfoHost
    {
        string GetDtmInfo();
    }
}
