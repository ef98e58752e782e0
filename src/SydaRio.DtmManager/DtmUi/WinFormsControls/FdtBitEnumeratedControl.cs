/*
 * Renders a bit-enumerated parameter as a column of BitEnumeratedCheckBox controls, one per bit
 * enumerator, inside a panel placed by ArrangeParts. The boxes are rebuilt when the enumerator
 * list, the label lines or all properties change. Each box binds itself to its enumerator, so bit
 * values travel through the boxes, not through this control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A bit mask parameter: one check box per bit enumerator, stacked; the enumerators carry the value.
    /// </summary>
    public class FdtBitEnumeratedControl : FdtParameterControl<BitEnumeratedControlViewModel>
    {
        private const int BoxHeight = 20;
        private readonly Panel _boxes = new Panel();

        public FdtBitEnumeratedControl()
        {
            Controls.Add(_boxes);
        }

        public override void ReleaseViewModelElement()
        {
            base.ReleaseViewModelElement();
            ClearBoxes();
        }

        private void ClearBoxes()
        {
            // ToList copies the controls first, because disposing a box removes it from
            // _boxes.Controls during the loop.
            foreach (BitEnumeratedCheckBox box in _boxes.Controls.Cast<BitEnumeratedCheckBox>().ToList())
            {
                box.ReleaseViewModelElement();
                box.Dispose();
            }
        }

        protected override void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            if (string.IsNullOrEmpty(propertyName) || propertyName == "BitEnumerators" || propertyName == "LabelLines")
            {
                ClearBoxes();
                int width = 0;
                foreach (BitEnumeratorViewModel enumerator in ViewModelElement.BitEnumerators)
                {
                    // Top is the number of boxes already added times 20, so the third box sits at
                    // 40.
                    BitEnumeratedCheckBox box = new BitEnumeratedCheckBox { Top = _boxes.Controls.Count * BoxHeight, Height = BoxHeight };
                    box.SetApplicationView(ApplicationView);
                    box.AttachViewModelElement(enumerator);
                    // The widest caption plus 30 pixels sets one shared width; a caption 90 pixels
                    // wide gives 120.
                    width = Math.Max(width, Utility.MeasureButtonBaseString(box, box.Text).Width + 30);
                    _boxes.Controls.Add(box);
                }

                foreach (Control box in _boxes.Controls)
                {
                    box.Width = width;
                }

                // At least 150 wide and one row high, so an empty enumerator list still takes 150
                // by 20.
                ArrangeParts(_boxes, Math.Max(width, 150), Math.Max(1, _boxes.Controls.Count) * BoxHeight);
            }
        }
    }
}
