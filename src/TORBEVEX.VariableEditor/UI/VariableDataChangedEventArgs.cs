using System;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.VariableEditor.UI
{
    /// <summary>
    /// One edit of the variable editor: the edited page holding only the affected variables, and the action.
    /// </summary>
    public class VariableDataChangedEventArgs : EventArgs
    {
        public VariableDataChangedEventArgs(VariablePageInfo pageInfo, ActionIds action)
        {
            PageInfo = pageInfo;
            Action = action;
        }

        public VariablePageInfo PageInfo { get; }

        public ActionIds Action { get; }
    }
}
