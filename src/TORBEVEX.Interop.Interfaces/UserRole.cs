namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The role of the frame's current user: Developer edits the settings pages, Commissioning the variables.
    /// </summary>
    public enum UserRole
    {
        Developer,
        Commissioning
    }
}
