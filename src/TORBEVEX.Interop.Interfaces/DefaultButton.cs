/*
 * Chooses which button ShowDialog preselects; its default is Button1.
 */
namespace TORBEVEX.Interop.Interfaces
{
    public enum DefaultButton
    {
        Button1,
        Button2
    }
}
