/*
 * Exposes channel administration to managed callers by forwarding to a native
 * IChannelAdministrationStub. Removing all process channels takes no arguments, while creating one
 * passes the channel id and its parameter XML as _bstr_t wrappers. The class is internal and
 * declared in the global namespace.
 */
using System;

//---------------------------------------------------------------------------

//------------------------------------------------
internal class ChannelAdministrationProxy : TORBEVEX.Interop.Interfaces.IChannelAdministration, IDisposable
{
private unsafe IChannelAdministrationStub* m_pChannelStub;

//------------------------------------------------
public unsafe ChannelAdministrationProxy(IChannelAdministrationStub* pChannelStub)
{
m_pChannelStub = pChannelStub;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe void RemoveAllProcessChannels()
{
    m_pChannelStub->RemoveAllProcessChannels();
}

//------------------------------------------------
public unsafe void CreateProcessChannel(string channelId, string channelParameterXml)
{
    // Both wrappers share one using statement and are disposed after the native call, in reverse
    // order of declaration.
    using (_bstr_t bstrChannelId = new _bstr_t(channelId), bstrChannelParameterXml = new _bstr_t(channelParameterXml))
    {
        m_pChannelStub->CreateProcessChannel(bstrChannelId, bstrChannelParameterXml);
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
