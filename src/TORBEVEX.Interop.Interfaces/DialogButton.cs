/*
 * Button set that ShowDialog offers; its default is OK.
 */
namespace TORBEVEX.Interop.Interfaces
{
    public enum DialogButton
    {
        OK,
        YesNo
    }
}
