namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A view described by the layout XML, placing its controls by its layout manager.
    /// </summary>
    public class GenericApplicationViewViewModel : ApplicationViewViewModel
    {
        private bool _autoSizeLabels;
        private LayoutManager _layoutManager;
        private int _verticalDivider;

        public bool AutoSizeLabels
        {
            get { return _autoSizeLabels; }
            set { SetProperty(ref _autoSizeLabels, value); }
        }

        public LayoutManager LayoutManager
        {
            get { return _layoutManager; }
            set { SetProperty(ref _layoutManager, value); }
        }

        /// <summary>
        /// Position of the vertical divider of the view, in pixels, as the layout gives it.
        /// </summary>
        public int VerticalDivider
        {
            get { return _verticalDivider; }
            set { SetProperty(ref _verticalDivider, value); }
        }
    }
}
