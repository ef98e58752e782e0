/*
 * Builds a WinForms button bar from an action-area view model and keeps it in step with it.
 * Attaching subscribes to PropertyChanged of the view model and of each standard button model,
 * then creates one Button per standard button. A click sends that button's id back through
 * ActivateStandardButton. Releasing, or rebuilding when the button list changes, unsubscribes the
 * handlers and disposes the buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The button bar: the standard buttons, in their order, then Help at the right. A standard button raises
    /// StandardButtonActivated; Help and F1 ask the help provider for help.
    /// </summary>
    public class ActionArea : UserControl, IDtmUiArea<ActionAreaViewModel>
    {
        /// <summary>
        /// Right-to-left flow puts the first control added at the right edge, and Help is added
        /// first, in the constructor, so it stays rightmost.
        /// </summary>
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
        private readonly Button _helpButton = new Button { Text = "Help", Visible = false };
        /// <summary>
        /// Maps each button model to its Button so a model's property change finds the control to
        /// update; it also holds the subscriptions that ClearButtons undoes.
        /// </summary>
        private readonly Dictionary<ActionAreaStandardButtonViewModel, Button> _buttons = new Dictionary<ActionAreaStandardButtonViewModel, Button>();

        public ActionArea()
        {
            _helpButton.Click += (sender, e) => UiManager.RequestHelp(this);
            _panel.Controls.Add(_helpButton);
            Controls.Add(_panel);
        }

        public ActionAreaViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ActionAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            // Releasing first drops the handler and buttons of an earlier model, so attaching
            // again does not leave stale subscriptions.
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            _helpButton.Visible = ViewModelElement.ShowHelpButton;
            BuildButtons();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ClearButtons();
                ViewModelElement = null;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 is consumed only when the help request reports success; otherwise the key goes on
            // to normal processing.
            return (keyData == Keys.F1 && UiManager.RequestHelp(this)) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void BuildButtons()
        {
            // Clearing first keeps a rebuild from leaving the old buttons and their handlers
            // behind.
            ClearButtons();
            // Reversed because the panel flows right to left: for buttons A, B, C the order added
            // is C, B, A, which shows as A B C Help from left to right.
            foreach (ActionAreaStandardButtonViewModel buttonViewModel in ViewModelElement.StandardButtons.Reverse())
            {
                Button button = new Button { Tag = buttonViewModel, Text = buttonViewModel.Text, Enabled = buttonViewModel.Enabled };
                button.Click += HandleButtonClick;
                buttonViewModel.PropertyChanged += HandleButtonPropertyChanged;
                _buttons[buttonViewModel] = button;
                _panel.Controls.Add(button);
            }
        }

        private void ClearButtons()
        {
            foreach (KeyValuePair<ActionAreaStandardButtonViewModel, Button> pair in _buttons)
            {
                pair.Key.PropertyChanged -= HandleButtonPropertyChanged;
                pair.Value.Dispose();
            }

            _buttons.Clear();
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty name means every property changed, so both the Help button and the
            // button list are refreshed.
            bool all = string.IsNullOrEmpty(e.PropertyName);
            if (all || e.PropertyName == "ShowHelpButton")
            {
                _helpButton.Visible = ViewModelElement.ShowHelpButton;
            }

            if (all || e.PropertyName == "StandardButtons")
            {
                BuildButtons();
            }
        }

        private void HandleButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionAreaStandardButtonViewModel buttonViewModel = (ActionAreaStandardButtonViewModel)sender;
            // The lookup uses the map filled in BuildButtons; ClearButtons removes this handler
            // from each model before emptying the map.
            Button button = _buttons[buttonViewModel];
            button.Text = buttonViewModel.Text;
            button.Enabled = buttonViewModel.Enabled;
        }

        private void HandleButtonClick(object sender, EventArgs e)
        {
            ActionAreaStandardButtonViewModel buttonViewModel = (ActionAreaStandardButtonViewModel)((Button)sender).Tag;
            // The model comes from the button's Tag, set in BuildButtons; the null check covers a
            // click arriving after release.
            ViewModelElement?.ActivateStandardButton(buttonViewModel.ButtonId);
        }
    }
}
