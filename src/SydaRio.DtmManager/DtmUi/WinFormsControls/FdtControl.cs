using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Base of the controls rendering a control view model inside an application view.
    /// </summary>
    public class FdtControl : UserControl
    {
        private ToolTip _toolTip;

        /// <summary>
        /// The view hosting the control, set before its view model is attached; null outside a view.
        /// </summary>
        public ApplicationView ApplicationView { get; internal set; }

        /// <summary>
        /// Applies Visible, Enabled and Tooltip of the view model; a null or empty name applies all.
        /// </summary>
        protected void OnControlPropertyChanged(ControlViewModel viewModel, string propertyName)
        {
            bool all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == nameof(ControlViewModel.Visible))
            {
                Visible = viewModel.Visible;
            }

            if (all || propertyName == nameof(ControlViewModel.Enabled))
            {
                Enabled = viewModel.Enabled;
            }

            if (all || propertyName == nameof(ControlViewModel.Tooltip))
            {
                SetTooltip(this, viewModel.Tooltip);
            }
        }

        /// <summary>
        /// Shows the caption as the tooltip of the target (a child of this control or the control itself).
        /// </summary>
        protected void SetTooltip(Control target, string caption)
        {
            if (ApplicationView != null)
            {
                ApplicationView.SetTooltip(target, caption);
            }
            else
            {
                _toolTip = _toolTip ?? new ToolTip();
                _toolTip.SetToolTip(target, caption ?? string.Empty);
            }
        }

        /// <summary>
        /// Sizes the control to the width and height given; 0 or less takes that side of the natural size.
        /// </summary>
        private protected void SizeTo(int width, int height, Size naturalSize)
        {
            Size = new Size(width > 0 ? width : naturalSize.Width, height > 0 ? height : naturalSize.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
