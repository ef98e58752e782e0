/*
 * Holds a view's controls and derives the view's State from its parameter controls alone.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A view holding controls.
    /// </summary>
    public abstract class ApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private ReadOnlyCollection<ControlViewModel> _controls = new List<ControlViewModel>().AsReadOnly();

        public IEnumerable<ControlViewModel> Controls => _controls;

        /// <summary>
        /// Max gives the worst state; a view holding only buttons and captions has no parameter
        /// controls and yields None.
        /// </summary>
        public override ParameterState State =>
            _controls.OfType<ParameterControlViewModel>().Select(c => c.State).DefaultIfEmpty(ParameterState.None).Max();

        /// <summary>
        /// Replaces the controls and makes this view their Parent.
        /// </summary>
        public void SetControls(IList<ControlViewModel> controls)
        {
            _controls = Adopt(controls);
            InvokePropertyChanged(nameof(Controls));
            // The base override raises State and passes the change upward, so the enclosing area
            // can recompute its own state.
            OnChildStateChanged();
        }
    }
}
