namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// Update reasons around a model modification: the window is disabled while it runs and rebuilt after it.
    /// </summary>
    public enum UpdateUiEvent
    {
        StartModificationModel = 108,
        StopModificationModel = 109
    }
}
