/*
 * Stores a native IDeviceModelAccess pointer for the IConfigurationDataProvider interface. No
 * member here calls through it, and Dispose only runs the empty ReleaseResources, so the native
 * object is left as it was.
 */
using System;

//---------------------------------------------------------------------------

public class ConfigurationDataProviderProxy : TORBEVEX.Interop.Interfaces.IConfigurationDataProvider, IDisposable
{
private unsafe IDeviceModelAccess* m_deviceModel;

//------------------------------------------------
public unsafe ConfigurationDataProviderProxy(IDeviceModelAccess* deviceModel)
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
