/*
 * Declares an interface with no members, so implementing it adds nothing.
 */
namespace TORBEVEX.Interop.Interfaces
{
    public interface ICetControlIoNaming2Handler
    {
    }
}
