// Stand-in for the native DTM's logger (C++ CLogger, not in the first commit): passes each log line to the host's
// managed worker.
using System;
using NativeHost;

public unsafe struct CLogger
{
    private IntPtr _host;

    public static CLogger* Create(ILoggerHost host) =>
        NativeObject.Alloc(new CLogger { _host = NativeObject.Handle(host) });

    public void LogMessage(int level, _bstr_t className, _bstr_t methodName, _bstr_t message, _bstr_t details)
    {
        NativeObject.Host<ILoggerHost>(_host).LogMessage(level, new string((char*)className), new string((char*)methodName),
            new string((char*)message), new string((char*)details));
    }
}

namespace NativeHost
{
    /// <summary>
    /// The host's worker behind CLogger; level is the value of the product's LoggerLevel.
    /// </summary>
    public interface ILoggerHost
    {
        void LogMessage(int level, string className, string methodName, string message, string details);
    }
}
