/*
 * Constant is the only size mode, with value 0, so it is the default.
 */
namespace TORBEVEX.CipDatatypes
{
    public enum FxmCipSizeMode
    {
        Constant
    }
}
