/*
 * Wraps a native ICIPAccessSynchronStub pointer and copies native communication error details into
 * the ErrorInformation of a managed CipTransactionResponse.
 */
using System;
#region FDT
using Fdt.Communication;
using Fdt.Communication.Cip;
#endregion

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public partial class CipAccessSynchronProxy : TORBEVEX.Interop.Interfaces.ICipAccessSynchron, IDisposable
{
private unsafe ICIPAccessSynchronStub* m_pCIPAccessSynchronStub;

//------------------------------------------------
public unsafe CipAccessSynchronProxy(ICIPAccessSynchronStub* pCIPAccessSynchronStub)
{
m_pCIPAccessSynchronStub = pCIPAccessSynchronStub;
}

private void ReleaseResources()
{
}

//------------------------------------------------
private unsafe void SetTransactionResponseErrorInfo(CipTransactionResponse response, CommunicationErrorInfo* errorInfo)
{
// The error block is read as four _bstr_t holders 4 bytes apart, which is the 32-bit layout.
// Offset 0 holds the error passed to TranslateCommunicationError, and offsets 4, 8 and 12 hold the
// label, the code and the descriptor.
_bstr_t* error = (_bstr_t*)errorInfo;

// A null response or an empty first string returns early, so ErrorInformation keeps whatever value
// it already had.
if ((response == null) || (error->length() == 0))
{
return;
}

response.ErrorInformation = new CommunicationError();
response.ErrorInformation.Error = TranslateCommunicationError(error);
response.ErrorInformation.DtmSystemGuiLabel = InteropConverter.FromBstrToSystemString((_bstr_t*)((byte*)errorInfo + 4));
response.ErrorInformation.ErrorCode = InteropConverter.FromBstrToSystemString((_bstr_t*)((byte*)errorInfo + 8));
response.ErrorInformation.ErrorDescriptor = InteropConverter.FromBstrToSystemString((_bstr_t*)((byte*)errorInfo + 12));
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
