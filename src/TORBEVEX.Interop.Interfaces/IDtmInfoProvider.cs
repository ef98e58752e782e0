namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The frame's DTM information XML (user level, private dialogs, state).
    /// </summary>
    public interface IDtmInfoProvider
    {
        string GetDtmInfo();
    }
}
