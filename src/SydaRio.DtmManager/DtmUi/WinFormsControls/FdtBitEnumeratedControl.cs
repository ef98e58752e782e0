using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A bit mask parameter: one check box per bit enumerator, stacked; the enumerators carry the value.
    /// </summary>
    public class FdtBitEnumeratedControl : FdtParameterControl, IDtmUiArea<BitEnumeratedControlViewModel>
    {
        private const int BoxHeight = 20;
        private readonly Panel _boxes = new Panel();

        public FdtBitEnumeratedControl()
        {
            Controls.Add(_boxes);
        }

        public BitEnumeratedControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(BitEnumeratedControlViewModel viewModelElement)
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

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                StateIconControl.ReleaseViewModelElement();
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ClearBoxes();
                ViewModelElement = null;
            }
        }

        private void ClearBoxes()
        {
            foreach (BitEnumeratedCheckBox box in _boxes.Controls.Cast<BitEnumeratedCheckBox>().ToList())
            {
                box.ReleaseViewModelElement();
                box.Dispose();
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            if (string.IsNullOrEmpty(propertyName) || propertyName == "BitEnumerators" || propertyName == "LabelLines")
            {
                ClearBoxes();
                int width = 0;
                foreach (BitEnumeratorViewModel enumerator in ViewModelElement.BitEnumerators)
                {
                    BitEnumeratedCheckBox box = new BitEnumeratedCheckBox { Top = _boxes.Controls.Count * BoxHeight, Height = BoxHeight };
                    box.SetApplicationView(ApplicationView);
                    box.AttachViewModelElement(enumerator);
                    width = Math.Max(width, Utility.MeasureButtonBaseString(box, box.Text).Width + 30);
                    _boxes.Controls.Add(box);
                }

                foreach (Control box in _boxes.Controls)
                {
                    box.Width = width;
                }

                ArrangeParts(_boxes, Math.Max(width, 150), Math.Max(1, _boxes.Controls.Count) * BoxHeight);
            }
        }
    }
}
