/*
 * Passes UI update requests to a native IUpdateUiService. The int overload wraps the details text
 * in a _bstr_t for the native call, and the UpdateUiEvent overload funnels into it.
 */
using System;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class UpdateUiServiceProxy : TORBEVEX.Interop.Interfaces.IUiUpdateService, IDisposable
{
private unsafe IUpdateUiService* m_updateUiService;

//------------------------------------------------
public unsafe UpdateUiServiceProxy(IUpdateUiService* updateUiService)
{
m_updateUiService = updateUiService;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe void OnUpdateUi(int reason, string details)
{
    using (_bstr_t bstrDetails = new _bstr_t(details))
    {
        m_updateUiService->OnUpdateUi(reason, bstrDetails);
    }
}

//------------------------------------------------
public void OnUpdateUi(UpdateUiEvent updateEvent, string details)
{
    // The enum is cast to its numeric value, so any UpdateUiEvent member reaches native code as
    // that int, with no range check.
    OnUpdateUi((int)updateEvent, details);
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
