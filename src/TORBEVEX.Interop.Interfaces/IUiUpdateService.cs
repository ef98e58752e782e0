namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// Pushes an update reason and its details (view data XML or empty) to the hosted configuration window.
    /// </summary>
    public interface IUiUpdateService
    {
        void OnUpdateUi(int reason, string details);

        void OnUpdateUi(UpdateUiEvent updateEvent, string details);
    }
}
