using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Names the help topic asked for (a number in text).
    /// </summary>
    public class OnlineHelpRequestedEventArgs : EventArgs
    {
        public OnlineHelpRequestedEventArgs(string helpContextId)
        {
            HelpContextId = helpContextId;
        }

        public string HelpContextId { get; }
    }
}
