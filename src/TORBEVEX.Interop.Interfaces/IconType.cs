/*
 * Icon that IUserDialogService.ShowDialog shows: an information notice or a question.
 */
namespace TORBEVEX.Interop.Interfaces
{
    public enum IconType
    {
        Information,
        Question
    }
}
