using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class UserDialogProxy : TORBEVEX.Interop.Interfaces.IUserDialogService, IDisposable
{
/// <summary>
/// Stores the native dialog stub without taking ownership of it.
/// </summary>
private unsafe IUserDialogStub* m_pUserDialogStub;
private string m_dtmTag;

//------------------------------------------------
public unsafe UserDialogProxy(IUserDialogStub* pUserDialogStub)
{
m_pUserDialogStub = pUserDialogStub;
// The tag starts empty until SetDtmTag assigns a value.
m_dtmTag = "";
}

private void ReleaseResources()
{
}

public virtual void SetDtmTag(string dtmTag)
{
m_dtmTag = dtmTag;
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
}
