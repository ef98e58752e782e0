namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Base of the controls of a view: identity, label, placement and enabled state.
    /// </summary>
    public abstract class ControlViewModel : ViewModelElement
    {
        private bool _enabled = true;
        private bool _readOnly;
        private bool _visible = true;
        private string _label;
        private string _tag;
        private string _tooltip;
        private int _labelLines = 1;
        private int _column;
        private int _locationX;
        private int _locationY;
        private bool _newRow;

        public bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { SetProperty(ref _readOnly, value); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { SetProperty(ref _visible, value); }
        }

        public string Label
        {
            get { return _label; }
            set { SetProperty(ref _label, value); }
        }

        /// <summary>
        /// Identifies the control (usually the parameter id) in view data and actions.
        /// </summary>
        public string Tag
        {
            get { return _tag; }
            set { SetProperty(ref _tag, value); }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set { SetProperty(ref _tooltip, value); }
        }

        /// <summary>
        /// Number of text lines of the label.
        /// </summary>
        public int LabelLines
        {
            get { return _labelLines; }
            set { SetProperty(ref _labelLines, value); }
        }

        /// <summary>
        /// Column used by the relative layout.
        /// </summary>
        public int Column
        {
            get { return _column; }
            set { SetProperty(ref _column, value); }
        }

        /// <summary>
        /// Position used by the absolute layout, in pixels.
        /// </summary>
        public int LocationX
        {
            get { return _locationX; }
            set { SetProperty(ref _locationX, value); }
        }

        public int LocationY
        {
            get { return _locationY; }
            set { SetProperty(ref _locationY, value); }
        }

        /// <summary>
        /// Whether the relative layout starts a new row with this control.
        /// </summary>
        public bool NewRow
        {
            get { return _newRow; }
            set { SetProperty(ref _newRow, value); }
        }

        /// <summary>
        /// Raises the root's ActionControlClicked for this control.
        /// </summary>
        private protected void RaiseActionControlClicked(int actionId)
        {
            FindAncestor<DtmUiViewModel>()?.OnActionControlClicked(actionId, Tag);
        }
    }
}
