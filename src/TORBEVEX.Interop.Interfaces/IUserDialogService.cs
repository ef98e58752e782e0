namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The frame's modal message box; answers with the pressed button.
    /// </summary>
    public interface IUserDialogService
    {
        void SetDtmTag(string dtmTag);

        ResultButton ShowDialog(IconType icon, string title, string message,
            DialogButton buttons = DialogButton.OK, DefaultButton defaultButton = DefaultButton.Button1);
    }
}
