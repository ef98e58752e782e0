using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// The action id and tag of a clicked button or image control.
    /// </summary>
    public class ActionControlClickedEventArgs : EventArgs
    {
        public ActionControlClickedEventArgs(int actionId, string tag)
        {
            ActionId = actionId;
            Tag = tag;
        }

        public int ActionId { get; }

        /// <summary>
        /// Tag of the clicked control.
        /// </summary>
        public string Tag { get; }
    }
}
