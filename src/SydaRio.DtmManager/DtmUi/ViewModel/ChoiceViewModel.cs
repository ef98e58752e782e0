namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// One choice of a list: the shown caption and the tag sent as the value.
    /// </summary>
    public class ChoiceViewModel : ViewModelElement
    {
        private string _caption;
        private string _tag;

        public string Caption
        {
            get { return _caption; }
            set { SetProperty(ref _caption, value); }
        }

        public string Tag
        {
            get { return _tag; }
            set { SetProperty(ref _tag, value); }
        }
    }
}
