// Stand-in for the native DTM's access to the engineering frame's modification check (C++ IFrameModification, not in
// the first commit): the host's managed worker validates and applies modification notices.
using System;
using NativeHost;

public unsafe struct IFrameModification
{
    private IntPtr _host;

    public static IFrameModification* Create(IFrameModificationHost host) =>
        NativeObject.Alloc(new IFrameModification { _host = NativeObject.Handle(host) });

    public bool ValidateModification(_bstr_t modificationNotificationXml)
    {
        return NativeObject.Host<IFrameModificationHost>(_host).ValidateModification(new string((char*)modificationNotificationXml));
    }

    public bool ApplyModification(_bstr_t modificationNotificationXml)
    {
        return NativeObject.Host<IFrameModificationHost>(_host).ApplyModification(new string((char*)modificationNotificationXml));
    }
}

namespace NativeHost
{
    public interface IFrameModificationHost
    {
        bool ValidateModification(string modificationNotificationXml);

        bool ApplyModification(string modificationNotificationXml);
    }
}
