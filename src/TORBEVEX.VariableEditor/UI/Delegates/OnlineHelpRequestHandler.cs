namespace TORBEVEX.VariableEditor.UI.Delegates
{
    /// <summary>
    /// Handler of <see cref="VariableEditorTabControl.HelpRequestEvent"/>.
    /// </summary>
    public delegate void OnlineHelpRequestHandler(object sender, VariableHelpRequestEventArgs eventArgs);
}
