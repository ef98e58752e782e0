/*
 * Passes variable-change records from managed code to a native audit stub through the pointer
 * given at construction, turning each string into a _bstr_t for the call.
 */
using System;

//---------------------------------------------------------------------------

public class AuditTrailProxy : TORBEVEX.Interop.Interfaces.IAuditTrailService, IDisposable
{
private unsafe IAuditTrailStub* m_auditTrailStub;

//------------------------------------------------
public unsafe AuditTrailProxy(IAuditTrailStub* auditTrailStub)
{
// Only the pointer is kept; the native audit stub stays owned by the caller and must outlive this
// proxy.
m_auditTrailStub = auditTrailStub;
}

private void ReleaseResources()
{
}

//------------------------------------------------
public unsafe void RecordVariableChange(string name, string oldValue, string newValue)
{
    // The three _bstr_t values are disposed when the using block ends, right after the native call
    // returns, so they are valid only for the duration of that call.
    using (_bstr_t bstrName = new _bstr_t(name), bstrOldValue = new _bstr_t(oldValue), bstrNewValue = new _bstr_t(newValue))
    {
        m_auditTrailStub->RecordVariableChange(bstrName, bstrOldValue, bstrNewValue);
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
