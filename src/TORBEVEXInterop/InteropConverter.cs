/*
 * Converts between native data and managed FDT types. Strings are copied out of _bstr_t holders,
 * and BinHex text is decoded into a UInt16 array or a UInt32 in a chosen byte order. Native CIP
 * format and device identity structs become managed objects. The conversions are static; the
 * instance members only implement the dispose pattern.
 */
using System;
#region FDT
using Fdt.Dtm.Cip.EtherNetIP;
using Fdt.Dtm.Network.Cip;
#endregion
#region Vendor specific
using Zallanex.CIPLibrary.Communication.Cip.Util;
#endregion
#region SE Reference order
using TORBEVEX.CipDatatypes;
using TORBEVEX.Exceptions;
#endregion

namespace TORBEVEXInterop
{
public partial class InteropConverter : IDisposable
{
//------------------------------------------------
public InteropConverter()
{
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

//------------------------------------------------
public static unsafe string FromBstrToSystemString(_bstr_t* bstrString)
{
// The holder is converted to a char pointer, and the characters up to the first null are copied
// into a new managed string.
return new string((char*)*bstrString);
}

//------------------------------------------------
public static unsafe ushort[] FromBinHexBstrToUInt16Array(_bstr_t* binHexBstr, bool isLittleEndian)
{
if (binHexBstr->length() == 0)
{
return new ushort[0];
}

byte[] bytes = FromBinHexBstrToByteArray(binHexBstr);

uint bytesLength = (uint)bytes.Length;

// An odd byte count cannot form whole 16-bit values, so it is rejected; empty input already
// returned above.
if ((bytesLength % 2) != 0)
{
throw new FxmException("The specified BinHex string is invalid!");
}

ushort[] arr = new ushort[bytesLength / 2];

uint i = 0;
uint pos = 0;
byte[] data = new byte[2];

while (i < bytesLength)
{
data[0] = bytes[i];
data[1] = bytes[i + 1];

// Bytes are reversed only when the requested order differs from the machine's. Example on a
// little-endian machine: bytes 12 34 give 0x3412 with isLittleEndian true and 0x1234 with false.
if (isLittleEndian != BitConverter.IsLittleEndian)
{
Array.Reverse(data);
}

arr[pos] = BitConverter.ToUInt16(data, 0);

i = i + 2;
pos++;
}

return arr;
}

//------------------------------------------------
public static unsafe uint FromBinHexBstrToUInt32(_bstr_t* binHexBstr, bool isLittleEndian)
{
byte[] bytes;

// Empty input yields 0 instead of throwing; once decoded, anything other than exactly four bytes
// is rejected.
if (binHexBstr->length() == 0)
{
return 0;
}

bytes = FromBinHexBstrToByteArray(binHexBstr);

if (bytes.Length != 4)
{
throw new FxmException("The specified BinHex string is invalid!");
}

if (isLittleEndian != BitConverter.IsLittleEndian)
{
Array.Reverse(bytes);
}

return BitConverter.ToUInt32(bytes, 0);
}

//------------------------------------------------
public static unsafe FxmCipFormat FromFdt1ToFdt2(CIPFormat* fdt1CipFormat)
{
FxmCipFormat fxmCipFormat = new FxmCipFormat();

// Reads the mode of the native format as an int, then narrows it to a byte before casting to the
// managed enum.
fxmCipFormat.Mode = (FxmCipFormatMode)(byte)fdt1CipFormat->Mode;

fxmCipFormat.IdReference = FromBstrToSystemString(&fdt1CipFormat->IdReference);

return fxmCipFormat;
}

//------------------------------------------------
public static unsafe EtherNetIPDeviceScanInfo FromFdt1ToFdt2(CIPDeviceIdentity* deviceIdentity, _bstr_t* ipAddress)
{
EtherNetIPNodeAddress addr = new EtherNetIPNodeAddress(FromBstrToSystemString(ipAddress));

EtherNetIPDeviceScanInfo deviceScanInfo = new EtherNetIPDeviceScanInfo(addr, deviceIdentity->VendorId, deviceIdentity->DeviceType, deviceIdentity->ProductCode, FromBstrToSystemString(&deviceIdentity->ProductName), deviceIdentity->MajorRevision, deviceIdentity->MinorRevision);

// The constructor's revision bytes are kept, but Revision is replaced with the text from
// FormatRevision. Example: major 2 and minor 5 give 2.005, since the minor part is padded to three
// digits.
deviceScanInfo.Revision = FormatRevision(deviceIdentity->MajorRevision, deviceIdentity->MinorRevision);

return deviceScanInfo;
}

//------------------------------------------------
public static CIPNetworkType FromFdt2ToFdt1(CipNetworkType networkType)
{
// The cast goes by numeric value, so both enums must keep the same member values.
return (CIPNetworkType)networkType;
}

//------------------------------------------------
private static unsafe void GetRevisionMajorAndMinor(string revision, byte* pMajor, byte* pMinor)
{
char[] separator = new char[1];

separator[0] = '.';

// The split gives at most two parts and drops empty ones. Example: 2.005 gives major 2 and minor
// 5. With 1.2.3 the parts are 1 and 2.3, and byte.Parse throws; any part above 255 also throws.
string[] majorMinor = revision.Split(separator, 2, StringSplitOptions.RemoveEmptyEntries);

if ((majorMinor == null) || (majorMinor.Length != 2))
{
throw new FxmException("Invalid Revision format!");
}

*pMajor = byte.Parse(majorMinor[0]);

*pMinor = byte.Parse(majorMinor[1]);
}

//------------------------------------------------
private static string FormatRevision(byte majorRevision, byte minorRevision)
{
    return (majorRevision.ToString("D") + '.' + minorRevision.ToString("D3"));
}
}
}
