using System;

//---------------------------------------------------------------------------

//------------------------------------------------
internal class ChannelAdministrationProxy : TORBEVEX.Interop.Interfaces.IChannelAdministration, IDisposable
{
/// <summary>
/// The channel stub pointer is borrowed; this proxy never frees it, so the caller manages its
/// lifetime.
/// </summary>
private unsafe IChannelAdministrationStub* m_pChannelStub;

//------------------------------------------------
public unsafe ChannelAdministrationProxy(IChannelAdministrationStub* pChannelStub)
{
m_pChannelStub = pChannelStub;
}

private void ReleaseResources()
{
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
