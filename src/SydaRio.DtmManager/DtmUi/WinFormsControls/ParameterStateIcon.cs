/*
 * Shows a 16x16 icon for a parameter's state and passes a message for it to the owner through
 * TooltipChanged. AttachViewModelElement subscribes to the view model's PropertyChanged, and every
 * notification re-reads the state and message in UpdateState. ReleaseViewModelElement unsubscribes
 * and resets the icon to None with an empty message. The message is the semantic error when the
 * view model is valid, otherwise the validator error, and it is empty whenever icon tooltips are
 * disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The 16x16 icon of a parameter's state. Its message (the validator's or the DTM's error, when the view model
    /// enables icon tooltips) is announced through TooltipChanged, for the owner to show as tooltip.
    /// </summary>
    public class ParameterStateIcon : PictureBox
    {
        private ParameterControlViewModel _viewModel;
        private ParameterState _state;
        /// <summary>
        /// Starts empty, so assigning null or empty before any message was set raises no event.
        /// </summary>
        private string _stateMessage = string.Empty;

        public ParameterStateIcon()
        {
            Size = new Size(16, 16);
            TabStop = false;
        }

        public event EventHandler<TooltipChangedEventArgs> TooltipChanged;

        public ParameterState State
        {
            get { return _state; }
            set
            {
                _state = value;
                // The image is reassigned on every set, even when the state did not change.
                Image = GetStateImage(value);
            }
        }

        public string StateMessage
        {
            get { return _stateMessage; }
            set
            {
                // Null is treated as empty, so switching between null and empty never counts as a
                // change.
                string message = value ?? string.Empty;
                if (message != _stateMessage)
                {
                    _stateMessage = message;
                    // Raised only when the text differs; several notifications carrying the same
                    // error fire the event once.
                    TooltipChanged?.Invoke(this, new TooltipChangedEventArgs(this, message));
                }
            }
        }

        public void AttachViewModelElement(ParameterControlViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            // Unsubscribes any earlier view model and resets the icon, which can fire
            // TooltipChanged with empty text before the new message arrives.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // Shows the new view model's state at once instead of waiting for its first
            // notification.
            UpdateState();
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
                State = ParameterState.None;
                StateMessage = string.Empty;
            }
        }

        /// <summary>
        /// The image of a state: none for None and Unchanged, else a placeholder.
        /// </summary>
        internal static Image GetStateImage(ParameterState state)
        {
            return state == ParameterState.None || state == ParameterState.Unchanged ? null : Utility.PlaceholderImage;
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change, whatever its name, refreshes both state and message.
            UpdateState();
        }

        private void UpdateState()
        {
            State = _viewModel.State;
            string error = _viewModel.Valid ? _viewModel.SemanticError : _viewModel.ValidatorError;
            StateMessage = _viewModel.EnableIconTooltip ? error : string.Empty;
        }
    }
}
