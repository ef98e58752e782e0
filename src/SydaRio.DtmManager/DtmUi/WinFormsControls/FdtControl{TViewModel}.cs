using System;
using System.ComponentModel;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Base of the renderers of a control view model of type TViewModel: the attached element's property changes
    /// reach UpdateProperty, and attaching applies all its properties.
    /// </summary>
    public abstract class FdtControl<TViewModel> : FdtControl, IDtmUiArea<TViewModel>
        where TViewModel : ControlViewModel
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
            UpdateProperty(null);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
            }
        }

        /// <summary>
        /// Applies the named property of the attached element; a null or empty name applies all.
        /// </summary>
        protected abstract void UpdateProperty(string propertyName);

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }
    }
}
