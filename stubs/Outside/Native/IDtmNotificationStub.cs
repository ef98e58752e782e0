// Stand-in for the native DTM's notification service (C++ IDtmNotificationStub, not in the first commit): error
// messages and save requests go to the host's managed worker.
using System;
using NativeHost;

public unsafe struct IDtmNotificationStub
{
    private IntPtr _host;

    public static IDtmNotificationStub* Create(IDtmNotificationHost host) =>
        NativeObject.Alloc(new IDtmNotificationStub { _host = NativeObject.Handle(host) });

    public void SignalError(_bstr_t message)
    {
        NativeObject.Host<IDtmNotificationHost>(_host).SignalError(new string((char*)message));
    }

    public void SignalSaveRequestToPersistenceManager(bool saveRequired)
    {
        NativeObject.Host<IDtmNotificationHost>(_host).SignalSaveRequestToPersistenceManager(saveRequired);
    }
}

namespace NativeHost
{
    public interface IDtmNotificationHost
    {
        void SignalError(string message);

        void SignalSaveRequestToPersistenceManager(bool saveRequired);
    }
}
