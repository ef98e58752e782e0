// Stand-in for the vendor CIP library (Zallanex.CIPLibrary.dll), which can't be had here: the byte helper the DTM
// calls.
namespace Zallanex.CIPLibrary.Communication.Cip.Util
{
    public static class BitOperations
    {
        /// <summary>
        /// The value's two bytes in CIP wire order (little-endian).
        /// </summary>
        public static byte[] FromUInt16(ushort value)
        {
            return new[] { (byte)value, (byte)(value >> 8) };
        }
    }
}
