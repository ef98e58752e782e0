using System;

namespace TORBEVEX.VariableEditor.UI
{
    /// <summary>
    /// A help request of the variable editor, with the help context id of the page it came from.
    /// </summary>
    public class VariableHelpRequestEventArgs : EventArgs
    {
        public VariableHelpRequestEventArgs(string helpContextId)
        {
            HelpContextId = helpContextId;
        }

        public string HelpContextId { get; }
    }
}
