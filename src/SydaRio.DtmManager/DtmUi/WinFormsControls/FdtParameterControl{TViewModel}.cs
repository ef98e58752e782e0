using System;
using System.ComponentModel;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Base of the renderers of a parameter view model of type TViewModel: as <see cref="FdtControl{TViewModel}"/>,
    /// and the state icon follows the attached element.
    /// </summary>
    public abstract class FdtParameterControl<TViewModel> : FdtParameterControl, IDtmUiArea<TViewModel>
        where TViewModel : ParameterControlViewModel
    {
        public TViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(TViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            StateIconControl.AttachViewModelElement(viewModelElement);
            UpdateProperty(null);
        }

        public virtual void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                StateIconControl.ReleaseViewModelElement();
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
            }
        }

        /// <summary>
        /// Applies the named property of the attached element; a null or empty name applies all.
        /// </summary>
        protected abstract void UpdateProperty(string propertyName);

        /// <summary>
        /// Hands the edited text to the attached element unless it is the element's value already.
        /// </summary>
        private protected void ApplyEditedText(string text)
        {
            if (text != (ViewModelElement.ConvertValueToString() ?? string.Empty))
            {
                ViewModelElement.ApplyValueFromString(text);
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }
    }
}
