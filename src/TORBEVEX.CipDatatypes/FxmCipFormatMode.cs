/*
 * Byte-backed format modes: NotSupported is 0 and the default, Id is 1.
 */
namespace TORBEVEX.CipDatatypes
{
    public enum FxmCipFormatMode : byte
    {
        NotSupported,
        Id
    }
}
