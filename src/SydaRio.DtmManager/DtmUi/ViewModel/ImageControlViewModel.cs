namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// An image, from a file or a resource, that can trigger an action when clicked.
    /// </summary>
    public class ImageControlViewModel : ControlViewModel
    {
        private int _actionId;
        private int _height;
        private int _width;
        private string _imagePath;
        private string _resourceId;

        public int ActionId
        {
            get { return _actionId; }
            set { SetProperty(ref _actionId, value); }
        }

        public int Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value); }
        }

        public int Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        public string ImagePath
        {
            get { return _imagePath; }
            set { SetProperty(ref _imagePath, value); }
        }

        public string ResourceId
        {
            get { return _resourceId; }
            set { SetProperty(ref _resourceId, value); }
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
