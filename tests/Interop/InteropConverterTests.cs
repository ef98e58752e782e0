/*
 * Checks the InteropConverter conversions from native FDT1 structures and BSTRs into managed
 * types. Hex text becomes UInt16 arrays in either byte order or a UInt32, and malformed text is
 * rejected with FxmException. A native format and a device identity map to their managed FDT2
 * forms. Native values are built on the stack and passed by address.
 */
using Fdt.Dtm.Cip.EtherNetIP;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Exceptions;
using TORBEVEXInterop;
using Xunit;

namespace Tests.Interop
{
    public class InteropConverterTests
    {
        [Fact]
        public void BinHexTextGivesUInt16ValuesInEitherByteOrderAndUInt32()
        {
            // The bytes 01 02 A0 FF pair up as 0x0201 and 0xFFA0 in little-endian order and as
            // 0x0102 and 0xA0FF in big-endian order. Hex digits are accepted in either case.
            Assert.Equal(new ushort[] { 0x0201, 0xFFA0 }, ToUInt16("0102A0ff", true));
            Assert.Equal(new ushort[] { 0x0102, 0xA0FF }, ToUInt16("0102A0ff", false));
            Assert.Equal(0x12345678u, ToUInt32("12345678", false));
        }

        [Fact]
        public void InvalidBinHexTextIsRejected()
        {
            // The rejected inputs are an odd number of digits, non-hex characters, three bytes
            // where whole 16-bit words are needed, and two bytes where a UInt32 needs four.
            Assert.Throws<FxmException>(() => ToUInt16("123", true));
            Assert.Throws<FxmException>(() => ToUInt16("01zz", true));
            Assert.Throws<FxmException>(() => ToUInt16("010203", true));
            Assert.Throws<FxmException>(() => ToUInt32("0102", true));
        }

        [Fact]
        public unsafe void NativeFormatAndDeviceIdentityGiveTheirManagedForms()
        {
            CIPFormat format = new CIPFormat { Mode = (int)FxmCipFormatMode.Id, IdReference = new _bstr_t("InputFormat") };
            CIPDeviceIdentity identity = new CIPDeviceIdentity
            {
                VendorId = 243, DeviceType = 12, ProductCode = 4321, MajorRevision = 2, MinorRevision = 5, ProductName = new _bstr_t("Module")
            };
            _bstr_t ipAddress = new _bstr_t("192.168.1.10");

            FxmCipFormat managedFormat = InteropConverter.FromFdt1ToFdt2(&format);
            EtherNetIPDeviceScanInfo scanInfo = InteropConverter.FromFdt1ToFdt2(&identity, &ipAddress);

            Assert.Equal(FxmCipFormatMode.Id, managedFormat.Mode);
            Assert.Equal("InputFormat", managedFormat.IdReference);
            // Major revision 2 and minor revision 5 come out as "2.005", and the IP address passed
            // beside the identity becomes the node address.
            Assert.Equal("243 12 4321 Module 192.168.1.10 2.005", string.Join(" ", scanInfo.VendorId, scanInfo.DeviceType,
                scanInfo.ProductCode, scanInfo.ProductName, scanInfo.NodeAddress.IpAddress, scanInfo.Revision));
        }

        /// <summary>
        /// Wraps the text in a _bstr_t local and passes its address, because the converter takes a
        /// pointer.
        /// </summary>
        private static unsafe ushort[] ToUInt16(string binHex, bool isLittleEndian)
        {
            _bstr_t text = new _bstr_t(binHex);
            return InteropConverter.FromBinHexBstrToUInt16Array(&text, isLittleEndian);
        }

        private static unsafe uint ToUInt32(string binHex, bool isLittleEndian)
        {
            _bstr_t text = new _bstr_t(binHex);
            return InteropConverter.FromBinHexBstrToUInt32(&text, isLittleEndian);
        }
    }
}
