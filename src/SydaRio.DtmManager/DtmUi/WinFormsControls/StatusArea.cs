/*
 * Builds a status strip of six labels and keeps them in step with a StatusAreaViewModel.
 * AttachViewModelElement subscribes to PropertyChanged and fills the labels at once. Every later
 * notification rewrites all six labels, whichever property changed. The parameter-state label
 * takes its image from ParameterStateIcon.GetStateImage and shows its text as a tooltip, which
 * appears because the strip has ShowItemToolTips on. ReleaseViewModelElement only unsubscribes and
 * leaves the last values on screen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The status bar: the parameter-state icon with its text as tooltip, the data source, the connection, the
    /// direct mode and communication indicators and the user, each as its view model sets them.
    /// </summary>
    public class StatusArea : UserControl, IDtmUiArea<StatusAreaViewModel>
    {
        private readonly ToolStripStatusLabel _parameterState = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel _dataSource = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel _connectionState = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel _directMode = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel _communication = new ToolStripStatusLabel();
        /// <summary>
        /// Spring makes this label take the strip's leftover width, so right alignment pushes the
        /// user text to the right edge.
        /// </summary>
        private readonly ToolStripStatusLabel _userInfo = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleRight };

        public StatusArea()
        {
            StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false, ShowItemToolTips = true };
            // The array order is the left-to-right order in the strip; the springing user label
            // comes last so it fills the gap.
            strip.Items.AddRange(new ToolStripItem[] { _parameterState, _dataSource, _connectionState, _directMode, _communication, _userInfo });
            Controls.Add(strip);
        }

        public StatusAreaViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(StatusAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            // Detaches the previous view model first so it can no longer drive the labels after a
            // reattach.
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            UpdateItems();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateItems();
        }

        private void UpdateItems()
        {
            // UpdateItems needs an attached view model; it is reached only from
            // AttachViewModelElement and the subscribed handler.
            StatusAreaViewModel status = ViewModelElement;
            // The None and Unchanged states show no image, any other state shows the placeholder.
            _parameterState.Image = ParameterStateIcon.GetStateImage(status.ParameterState);
            _parameterState.ToolTipText = status.ParameterStateText;
            _dataSource.Text = status.DataSourceText;
            _connectionState.Text = status.ConnectionStateText;
            _directMode.Text = status.DirectModeText;
            // These labels keep their text but are hidden while their flag is false.
            _directMode.Visible = status.DirectMode;
            _communication.Text = status.CommunicationInProgressText;
            _communication.Visible = status.CommunicationInProgress;
            _userInfo.Text = status.UserInfo;
            _userInfo.Visible = status.UserInfoVisible;
        }
    }
}
