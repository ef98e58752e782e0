namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The host's language service: NLS texts by key.
    /// </summary>
    public interface ILanguageSupport
    {
        string GetNlsString(string nlsKey);
    }
}
