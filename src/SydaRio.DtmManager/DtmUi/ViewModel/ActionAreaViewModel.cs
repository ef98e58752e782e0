/*
 * Holds the button bar's state: whether Help is shown, and the standard buttons, which are
 * replaced as a whole. The view calls ActivateStandardButton when one is pressed. That call only
 * raises StandardButtonActivated, so listeners decide what OK, Cancel or Apply do.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// The button bar: the standard buttons and the Help button.
    /// </summary>
    public class ActionAreaViewModel : ViewModelElement
    {
        private bool _showHelpButton;
        /// <summary>
        /// Starts as an empty read-only list, so bindings can enumerate it before the first
        /// SetStandardButtons.
        /// </summary>
        private ReadOnlyCollection<ActionAreaStandardButtonViewModel> _standardButtons = new List<ActionAreaStandardButtonViewModel>().AsReadOnly();

        public event EventHandler<StandardButtonActivatedEventArgs> StandardButtonActivated;

        public bool ShowHelpButton
        {
            get { return _showHelpButton; }
            set { SetProperty(ref _showHelpButton, value); }
        }

        public IEnumerable<ActionAreaStandardButtonViewModel> StandardButtons => _standardButtons;

        public void SetStandardButtons(IList<ActionAreaStandardButtonViewModel> standardButtons)
        {
            _standardButtons = Adopt(standardButtons);
            // The collection is replaced rather than compared, so the change is raised by hand for
            // bound views to re-read it.
            InvokePropertyChanged(nameof(StandardButtons));
        }

        /// <summary>
        /// Raises StandardButtonActivated for the pressed button.
        /// </summary>
        public void ActivateStandardButton(StandardActionButtonId id)
        {
            StandardButtonActivated?.Invoke(this, new StandardButtonActivatedEventArgs(id));
        }
    }
}
