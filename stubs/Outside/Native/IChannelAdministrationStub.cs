// Stand-in for the native DTM's process-channel administration (C++ IChannelAdministrationStub, not in the first
// commit): the host's managed worker keeps the channels.
using System;
using NativeHost;

public unsafe struct IChannelAdministrationStub
{
    private IntPtr _host;

    public static IChannelAdministrationStub* Create(IChannelAdministrationHost host) =>
        NativeObject.Alloc(new IChannelAdministrationStub { _host = NativeObject.Handle(host) });

    public void RemoveAllProcessChannels()
    {
        NativeObject.Host<IChannelAdministrationHost>(_host).RemoveAllProcessChannels();
    }

    public void CreateProcessChannel(_bstr_t channelId, _bstr_t channelParameterXml)
    {
        NativeObject.Host<IChannelAdministrationHost>(_host).CreateProcessChannel(new string((char*)channelId),
            new string((char*)channelParameterXml));
    }
}

namespace NativeHost
{
    public interface IChannelAdministrationHost
    {
        void RemoveAllProcessChannels();

        void CreateProcessChannel(string channelId, string channelParameterXml);
    }
}
