/*
 * Keeps a native IDeviceModelAccess pointer for the IChecksumStateNotify interface; nothing here
 * calls through it, and disposing does not release it.
 */
using System;

public class ChecksumStateNotifyProxy : TORBEVEX.Interop.Interfaces.IChecksumStateNotify, IDisposable
{
private unsafe IDeviceModelAccess* m_deviceModel;

//------------------------------------------------
public unsafe ChecksumStateNotifyProxy(IDeviceModelAccess* deviceModel)
{
m_deviceModel = deviceModel;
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
