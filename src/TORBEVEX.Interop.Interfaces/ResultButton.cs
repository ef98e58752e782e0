/*
 * The button that IUserDialogService.ShowDialog returns as pressed: OK, Yes or No.
 */
namespace TORBEVEX.Interop.Interfaces
{
    public enum ResultButton
    {
        OK,
        Yes,
        No
    }
}
