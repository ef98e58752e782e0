/*
 * Shows message dialogs through a native IUserDialogStub and prefixes the caption with a DTM tag
 * that callers can change at any time through SetDtmTag. Enum arguments cross to native code as
 * ints, and the native int result is cast back to ResultButton.
 */
using System;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class UserDialogProxy : TORBEVEX.Interop.Interfaces.IUserDialogService, IDisposable
{
private unsafe IUserDialogStub* m_pUserDialogStub;
private string m_dtmTag;

//------------------------------------------------
public unsafe UserDialogProxy(IUserDialogStub* pUserDialogStub)
{
m_pUserDialogStub = pUserDialogStub;
// The tag starts empty, so captions are just the title until SetDtmTag is called.
m_dtmTag = "";
}

private void ReleaseResources()
{
}

public virtual void SetDtmTag(string dtmTag)
{
m_dtmTag = dtmTag;
}

//------------------------------------------------
/// <summary>
/// The frame shows the DTM tag and the title, joined by " - ", as the dialog's caption; an empty part is left out.
/// </summary>
public unsafe ResultButton ShowDialog(IconType icon, string title, string message, DialogButton buttons, DefaultButton defaultButton)
{
    // Example: tag P1 and title Error give "P1 - Error"; a null or empty tag gives "Error"; a null
    // or empty title gives "P1".
    string caption = string.IsNullOrEmpty(m_dtmTag) ? title : (string.IsNullOrEmpty(title) ? m_dtmTag : m_dtmTag + " - " + title);
    using (_bstr_t bstrCaption = new _bstr_t(caption), bstrMessage = new _bstr_t(message))
    {
        // The returned int is cast to ResultButton without checking that it names a defined
        // member.
        return (ResultButton)m_pUserDialogStub->ShowDialog((int)icon, bstrCaption, bstrMessage, (int)buttons, (int)defaultButton);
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
