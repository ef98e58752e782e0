using System;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Base of the controls rendering a parameter: it owns the label, the state icon and the unit; the derived
    /// control adds its input field and places the parts.
    /// </summary>
    public class FdtParameterControl : FdtControl
    {
        private const int LabelWidth = 160;
        private const int LineHeight = 24;
        private const int UnitWidth = 50;
        private const int Gap = 10;

        public FdtParameterControl()
        {
            LabelControl = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            UnitControl = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            StateIconControl = new ParameterStateIcon();
            StateIconControl.TooltipChanged += (sender, e) => SetTooltip(e.TargetControl, e.Caption);
            Controls.Add(LabelControl);
            Controls.Add(StateIconControl);
            Controls.Add(UnitControl);
        }

        /// <summary>
        /// Number of text lines of the label, from the view model.
        /// </summary>
        public int LabelLines { get; private set; } = 1;

        protected Label LabelControl { get; }

        protected Label UnitControl { get; }

        protected ParameterStateIcon StateIconControl { get; }

        /// <summary>
        /// Size of the label for the given width and height of one line, with LabelLines lines.
        /// </summary>
        protected Size CalculateLabelSize(int width, int lineHeight)
        {
            return new Size(width, lineHeight * Math.Max(1, LabelLines));
        }

        /// <summary>
        /// Average size of one character in the control's font.
        /// </summary>
        protected SizeF CalculateCharSize()
        {
            Size size = TextRenderer.MeasureText("0123456789ABCDEFGHIJ", Font, Size.Empty, TextFormatFlags.NoPadding);
            return new SizeF(size.Width / 20f, size.Height);
        }

        /// <summary>
        /// Applies Label, Unit, Tooltip (on the label) and LabelLines; a null or empty name applies all.
        /// </summary>
        protected void OnParameterControlPropertyChanged(ParameterControlViewModel viewModel, string propertyName)
        {
            bool all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == nameof(ControlViewModel.Label))
            {
                LabelControl.Text = viewModel.Label;
            }

            if (all || propertyName == nameof(ParameterControlViewModel.Unit))
            {
                UnitControl.Text = viewModel.Unit;
            }

            if (all || propertyName == nameof(ControlViewModel.Tooltip))
            {
                SetTooltip(LabelControl, viewModel.Tooltip);
            }

            if (all || propertyName == nameof(ControlViewModel.LabelLines))
            {
                LabelLines = viewModel.LabelLines;
                LabelControl.TextAlign = LabelLines > 1 ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft;
            }
        }

        /// <summary>
        /// Places label, state icon, the field and the unit in one row and sizes the control to them.
        /// </summary>
        private protected void ArrangeParts(Control field, int fieldWidth, int fieldHeight)
        {
            LabelControl.Location = Point.Empty;
            LabelControl.Size = CalculateLabelSize(LabelWidth, LineHeight);
            StateIconControl.SetBounds(LabelControl.Right, 0, 16, 16);
            field.SetBounds(StateIconControl.Right + Gap, 0, fieldWidth, fieldHeight);
            UnitControl.SetBounds(field.Right + Gap, 0, UnitWidth, LineHeight);
            Size = new Size(UnitControl.Right, Math.Max(LabelControl.Height, Math.Max(field.Height, UnitControl.Height)));
        }
    }
}
