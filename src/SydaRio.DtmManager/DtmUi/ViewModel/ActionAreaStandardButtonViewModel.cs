namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// One standard button (OK, Cancel, Apply) of the action area; enabled unless set otherwise.
    /// </summary>
    public class ActionAreaStandardButtonViewModel : ViewModelElement
    {
        private string _text;
        private StandardActionButtonId _buttonId;
        private bool _enabled = true;

        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        public StandardActionButtonId ButtonId
        {
            get { return _buttonId; }
            set { SetProperty(ref _buttonId, value); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }
    }
}
