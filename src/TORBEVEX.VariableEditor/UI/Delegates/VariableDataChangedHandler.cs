namespace TORBEVEX.VariableEditor.UI.Delegates
{
    /// <summary>
    /// Handler of <see cref="VariableEditorTabControl.DataChangedEvent"/>.
    /// </summary>
    public delegate void VariableDataChangedHandler(object sender, VariableDataChangedEventArgs eventArgs);
}
