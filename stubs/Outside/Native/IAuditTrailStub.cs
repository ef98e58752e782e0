// Stand-in for the native DTM's audit trail (C++ IAuditTrailStub, not in the first commit): each changed variable is
// recorded by the host's managed worker.
using System;
using NativeHost;

public unsafe struct IAuditTrailStub
{
    private IntPtr _host;

    public static IAuditTrailStub* Create(IAuditTrailHost host) =>
        NativeObject.Alloc(new IAuditTrailStub { _host = NativeObject.Handle(host) });

    public void RecordVariableChange(_bstr_t name, _bstr_t oldValue, _bstr_t newValue)
    {
        NativeObject.Host<IAuditTrailHost>(_host).RecordVariableChange(new string((char*)name), new string((char*)oldValue),
            new string((char*)newValue));
    }
}

namespace NativeHost
{
    public interface IAuditTrailHost
    {
        void RecordVariableChange(string name, string oldValue, string newValue);
    }
}
