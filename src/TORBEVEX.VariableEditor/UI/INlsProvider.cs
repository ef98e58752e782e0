namespace TORBEVEX.VariableEditor.UI
{
    /// <summary>
    /// Source of the translated (NLS) texts the editor controls show.
    /// </summary>
    public interface INlsProvider
    {
        string GetNlsString(string key);
    }
}
