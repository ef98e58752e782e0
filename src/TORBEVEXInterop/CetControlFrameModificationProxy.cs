/*
 * Forwards frame-modification checks from managed code to a native IFrameModification object held
 * by raw pointer. ValidateModification and ApplyModification each wrap the notification XML in a
 * _bstr_t and return the bool from the native call. Disposal leaves the native pointer untouched.
 */
using System;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class CetControlFrameModificationProxy : TORBEVEX.Interop.Interfaces.IFrameModificationValidator, IDisposable
{
/// <summary>
/// Stored exactly as given; the constructor does not check it for null.
/// </summary>
private unsafe IFrameModification* m_pFrameModification;

//------------------------------------------------
public unsafe CetControlFrameModificationProxy(IFrameModification* pFrameModification)
{
m_pFrameModification = pFrameModification;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe bool ValidateModification(string modificationNotificationXml)
{
    // The using block disposes the wrapper once the native call returns or throws, and
    // ApplyModification follows the same pattern.
    using (_bstr_t bstrNotification = new _bstr_t(modificationNotificationXml))
    {
        return m_pFrameModification->ValidateModification(bstrNotification);
    }
}

//------------------------------------------------
public unsafe bool ApplyModification(string modificationNotificationXml)
{
    using (_bstr_t bstrNotification = new _bstr_t(modificationNotificationXml))
    {
        return m_pFrameModification->ApplyModification(bstrNotification);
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
}
