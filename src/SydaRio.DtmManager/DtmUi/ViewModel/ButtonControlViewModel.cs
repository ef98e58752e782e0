namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A button that triggers an action.
    /// </summary>
    public class ButtonControlViewModel : ControlViewModel
    {
        private int _actionId;

        public int ActionId
        {
            get { return _actionId; }
            set { SetProperty(ref _actionId, value); }
        }

        /// <summary>
        /// Raises the root's ActionControlClicked with ActionId and Tag.
        /// </summary>
        public void Click()
        {
            RaiseActionControlClicked(_actionId);
        }
    }
}
