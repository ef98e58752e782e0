/*
 * Builds one child control per entry of the view model's Controls, created by UiManager, and
 * positions it either at its own LocationX/LocationY or by a running row layout. Attaching builds
 * the children once; a change to Controls, LayoutManager or all properties throws them away and
 * builds them again. Tab order follows the list order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Shows the controls of a generic view, placed at LocationX/LocationY (Absolute) or in rows (Relative): a
    /// control starts a new row when NewRow is set or its Column does not follow the previous one.
    /// </summary>
    public class GenericApplicationView : ApplicationView, IDtmUiArea<GenericApplicationViewViewModel>
    {
        private const int Gap = 10;

        public GenericApplicationView()
        {
            // Lets the view scroll when the placed controls reach past its client area.
            AutoScroll = true;
        }

        public GenericApplicationViewViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(GenericApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            BuildControls();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                Utility.DisposeChildControls(this);
                ViewModelElement = null;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "Controls" || e.PropertyName == "LayoutManager")
            {
                Utility.DisposeChildControls(this);
                BuildControls();
            }
        }

        private void BuildControls()
        {
            SuspendLayout();
            int x = Gap;
            int y = Gap;
            int rowHeight = 0;
            // -1 marks that no control has been placed yet, so the first control never opens a new
            // row, even with NewRow set.
            int previousColumn = -1;
            foreach (ControlViewModel controlViewModel in ViewModelElement.Controls)
            {
                // With no UiManager, or when it returns null, the entry is skipped and does not
                // count as the previous column.
                Control control = UiManager?.CreateControl(controlViewModel, this);
                if (control == null)
                {
                    continue;
                }

                if (ViewModelElement.LayoutManager == LayoutManager.Absolute)
                {
                    control.Location = new Point(controlViewModel.LocationX, controlViewModel.LocationY);
                }
                else
                {
                    // Columns 0, 1, 2, 0 put the fourth control on a second row; columns 0, 0 also
                    // break, since a column must grow to stay in the row.
                    if (previousColumn >= 0 && (controlViewModel.NewRow || controlViewModel.Column <= previousColumn))
                    {
                        x = Gap;
                        // The next row starts below the tallest control of the row just finished,
                        // plus the gap.
                        y += rowHeight + Gap;
                        rowHeight = 0;
                    }

                    control.Location = new Point(x, y);
                    x = control.Right + Gap;
                    rowHeight = Math.Max(rowHeight, control.Height);
                    previousColumn = controlViewModel.Column;
                }

                // The count before adding gives indexes 0, 1, 2 in list order, with skipped
                // entries leaving no holes.
                control.TabIndex = Controls.Count;
                Controls.Add(control);
            }

            ResumeLayout();
        }
    }
}
