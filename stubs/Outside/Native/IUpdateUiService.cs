// Stand-in for the native DTM's UI update service (C++ IUpdateUiService, not in the first commit): passes an update
// reason and its details to the host's managed worker, which reaches the configuration window.
using System;
using NativeHost;

public unsafe struct IUpdateUiService
{
    private IntPtr _host;

    public static IUpdateUiService* Create(IUpdateUiHost host) =>
        NativeObject.Alloc(new IUpdateUiService { _host = NativeObject.Handle(host) });

    public void OnUpdateUi(int reason, _bstr_t details)
    {
        NativeObject.Host<IUpdateUiHost>(_host).OnUpdateUi(reason, new string((char*)details));
    }
}

namespace NativeHost
{
    public interface IUpdateUiHost
    {
        void OnUpdateUi(int reason, string details);
    }
}
